/*
 * Defines GetTokenMsg, a protobuf-net message with two optional strings, result (tag 1) and data
 * (tag 2).
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetTokenMsg")]
	public class GetTokenMsg : IExtensible
	{
		public GetTokenMsg() {}
		
		/// <summary>
		/// result is a string, not a numeric code, so any check on it compares text. Empty is the
		/// default and is omitted.
		/// </summary>
		private string _result = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"result", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string result
		{
			get { return _result; }
			set { _result = value; }
		}
		/// <summary>
		/// Key byte 12. Its length prefix is a varint, so a 200-byte data value is prefixed by C8
		/// 01.
		/// </summary>
		private string _data = string.Empty;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string data
		{
			get { return _data; }
			set { _data = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
