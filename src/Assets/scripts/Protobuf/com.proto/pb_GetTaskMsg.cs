/*
 * Defines GetTaskMsg, a protobuf-net message with a single optional int status under tag 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetTaskMsg")]
	public class GetTaskMsg : IExtensible
	{
		public GetTaskMsg() {}
		
		/// <summary>
		/// A status of 0 equals the default and is not serialized, so a message carrying 0 has an
		/// empty body.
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
