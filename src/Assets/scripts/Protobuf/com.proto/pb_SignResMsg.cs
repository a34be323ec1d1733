using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"SignResMsg")]
	public class SignResMsg : IExtensible
	{
		public SignResMsg() {}
		
		private int _item_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_id
		{
			get { return _item_id; }
			set { _item_id = value; }
		}
		private int _item_num;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_num
		{
			get { return _item_num; }
			set { _item_num = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
