/*
 * Defines GuardMsg, a protobuf-net message with a single optional int status under tag 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GuardMsg")]
	public class GuardMsg : IExtensible
	{
		public GuardMsg() {}
		
		/// <summary>
		/// Key byte 08. A status of 0 is not written, and a negative status takes ten bytes as a
		/// TwosComplement varint.
		/// </summary>
		private int _status;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
