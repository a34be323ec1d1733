/*
 * Defines GiftCodeMsg, a protobuf-net message with a string status (tag 1), an int batch_no (tag
 * 2, varint) and a string items (tag 3).
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GiftCodeMsg")]
	public class GiftCodeMsg : IExtensible
	{
		public GiftCodeMsg() {}
		
		/// <summary>
		/// This status is a string, whereas GuardMsg and GetTaskMsg use an int status, so code
		/// shared across them cannot treat the field uniformly.
		/// </summary>
		private string _status = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string status
		{
			get { return _status; }
			set { _status = value; }
		}
		/// <summary>
		/// Key byte 10. A batch_no of 0 equals the default and is dropped on write.
		/// </summary>
		private int _batch_no;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"batch_no", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int batch_no
		{
			get { return _batch_no; }
			set { _batch_no = value; }
		}
		/// <summary>
		/// A single string, not a repeated field, so any list structure inside it is up to the code
		/// that reads it.
		/// </summary>
		private string _items = string.Empty;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"items", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string items
		{
			get { return _items; }
			set { _items = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
