/*
 * Defines GetTimeItemMsg, a protobuf-net message with four numbered sets of item fields and three
 * string fields. Each set of id, price and num sits on consecutive tags (1–3, 4–6, 7–9, 10–12).
 * Tags 13, 14 and 19 hold the time_now, end_time and begin_time strings, and tags 15 to 18 hold
 * remain_item_num_1 to 4. Each field is optional and is skipped when it equals 0 or empty.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetTimeItemMsg")]
	public class GetTimeItemMsg : IExtensible
	{
		public GetTimeItemMsg() {}
		
		/// <summary>
		/// Set 1 starts at tag 1 (key 08). Each later set shifts its tags by three, so set n uses
		/// tags 3n-2, 3n-1 and 3n.
		/// </summary>
		private int _item_id_1;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item_id_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_id_1
		{
			get { return _item_id_1; }
			set { _item_id_1 = value; }
		}
		/// <summary>
		/// Key byte 10. A price of 150 encodes as 10 96 01, a two-byte varint because 150 is above
		/// 127.
		/// </summary>
		private int _item_price_1;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"item_price_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_price_1
		{
			get { return _item_price_1; }
			set { _item_price_1 = value; }
		}
		/// <summary>
		/// Key byte 18 ((3&lt;&lt;3)|0 = 24).
		/// </summary>
		private int _item_num_1;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"item_num_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_num_1
		{
			get { return _item_num_1; }
			set { _item_num_1 = value; }
		}
		private int _item_id_2;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"item_id_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_id_2
		{
			get { return _item_id_2; }
			set { _item_id_2 = value; }
		}
		private int _item_price_2;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"item_price_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_price_2
		{
			get { return _item_price_2; }
			set { _item_price_2 = value; }
		}
		private int _item_num_2;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"item_num_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_num_2
		{
			get { return _item_num_2; }
			set { _item_num_2 = value; }
		}
		private int _item_id_3;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"item_id_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_id_3
		{
			get { return _item_id_3; }
			set { _item_id_3 = value; }
		}
		private int _item_price_3;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"item_price_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_price_3
		{
			get { return _item_price_3; }
			set { _item_price_3 = value; }
		}
		private int _item_num_3;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"item_num_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_num_3
		{
			get { return _item_num_3; }
			set { _item_num_3 = value; }
		}
		/// <summary>
		/// Set 4 starts at tag 10 (key 50, since (10&lt;&lt;3)|0 = 80), following the three-tag
		/// stride from set 1.
		/// </summary>
		private int _item_id_4;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"item_id_4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_id_4
		{
			get { return _item_id_4; }
			set { _item_id_4 = value; }
		}
		private int _item_price_4;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"item_price_4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_price_4
		{
			get { return _item_price_4; }
			set { _item_price_4 = value; }
		}
		/// <summary>
		/// Tag 12 gives key byte 60 ((12&lt;&lt;3)|0 = 96).
		/// </summary>
		private int _item_num_4;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"item_num_4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int item_num_4
		{
			get { return _item_num_4; }
			set { _item_num_4 = value; }
		}
		/// <summary>
		/// Tag 13 is length-delimited, giving key byte 6A ((13&lt;&lt;3)|2 = 106). An empty string
		/// matches the default and is not written.
		/// </summary>
		private string _time_now = string.Empty;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"time_now", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string time_now
		{
			get { return _time_now; }
			set { _time_now = value; }
		}
		/// <summary>
		/// Key byte 72 ((14&lt;&lt;3)|2 = 114). This is the second of the three string fields;
		/// begin_time comes later at tag 19, out of order with these two.
		/// </summary>
		private string _end_time = string.Empty;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"end_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string end_time
		{
			get { return _end_time; }
			set { _end_time = value; }
		}
		/// <summary>
		/// Tag 15 gives key byte 78 ((15&lt;&lt;3)|0 = 120), the last tag whose key fits in one
		/// byte.
		/// </summary>
		private int _remain_item_num_1;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"remain_item_num_1", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int remain_item_num_1
		{
			get { return _remain_item_num_1; }
			set { _remain_item_num_1 = value; }
		}
		/// <summary>
		/// Tag 16 needs a two-byte key: (16&lt;&lt;3)|0 = 128 encodes as 80 01. So a value of 5
		/// costs three bytes, 80 01 05.
		/// </summary>
		private int _remain_item_num_2;
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"remain_item_num_2", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int remain_item_num_2
		{
			get { return _remain_item_num_2; }
			set { _remain_item_num_2 = value; }
		}
		private int _remain_item_num_3;
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"remain_item_num_3", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int remain_item_num_3
		{
			get { return _remain_item_num_3; }
			set { _remain_item_num_3 = value; }
		}
		/// <summary>
		/// Tag 18 gives key 90 01 ((18&lt;&lt;3)|0 = 144).
		/// </summary>
		private int _remain_item_num_4;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"remain_item_num_4", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int remain_item_num_4
		{
			get { return _remain_item_num_4; }
			set { _remain_item_num_4 = value; }
		}
		/// <summary>
		/// Tag 19 is length-delimited, so the key is 9A 01 ((19&lt;&lt;3)|2 = 154). It sits after
		/// the remain_item_num fields, so it is written last even though it relates to the tag 13
		/// and 14 strings.
		/// </summary>
		private string _begin_time = string.Empty;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"begin_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string begin_time
		{
			get { return _begin_time; }
			set { _begin_time = value; }
		}
		/// <summary>
		/// Unmapped tags from a peer with more fields are kept here, so re-serializing this object
		/// does not lose them.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
