/*
 * Defines GetCTimeMsg, a protobuf-net message with one optional string, c_time, under tag 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetCTimeMsg")]
	public class GetCTimeMsg : IExtensible
	{
		public GetCTimeMsg() {}
		
		/// <summary>
		/// Key byte 0A (tag 1, length-delimited). An empty c_time matches the default, so nothing
		/// is written and the receiver also reads empty.
		/// </summary>
		private string _c_time = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string c_time
		{
			get { return _c_time; }
			set { _c_time = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
