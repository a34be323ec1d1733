/*
 * Defines GetProxyMsg, a protobuf-net message that pairs an int status (tag 1, varint) with a
 * string data (tag 2, length-delimited).
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetProxyMsg")]
	public class GetProxyMsg : IExtensible
	{
		public GetProxyMsg() {}
		
		/// <summary>
		/// Key byte 08. A status of 0 is the default and is not written.
		/// </summary>
		private int _status;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		/// <summary>
		/// Key byte 12 ((2&lt;&lt;3)|2 = 18). A three-character data value goes out as 12 03
		/// followed by its three bytes.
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
