/*
 * Defines GuardReq, a protobuf-net message carrying twelve fields: strings, optional ints and one
 * repeated int list. Every scalar is omitted when it equals 0 or empty, and the list writes one
 * entry per element. The serializer reads the fields into the matching properties, and unmapped
 * tags go to the extension slot.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GuardReq")]
	public class GuardReq : IExtensible
	{
		public GuardReq() {}
		
		/// <summary>
		/// Tags 1 and 2 are length-delimited strings with keys 0A and 12.
		/// </summary>
		private string _account_id = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account_id
		{
			get { return _account_id; }
			set { _account_id = value; }
		}
		private string _old_accountid = string.Empty;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string old_accountid
		{
			get { return _old_accountid; }
			set { _old_accountid = value; }
		}
		/// <summary>
		/// Key byte 18 ((3&lt;&lt;3)|0 = 24). A customs_id of 0 is omitted.
		/// </summary>
		private int _customs_id;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"customs_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int customs_id
		{
			get { return _customs_id; }
			set { _customs_id = value; }
		}
		private int _customs_star;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"customs_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int customs_star
		{
			get { return _customs_star; }
			set { _customs_star = value; }
		}
		private int _end_state;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"end_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int end_state
		{
			get { return _end_state; }
			set { _end_state = value; }
		}
		/// <summary>
		/// Not packed: each element gets its own key byte 30 ((6&lt;&lt;3)|0 = 48), so [3, 7]
		/// encodes as 30 03 30 07. The list has no setter, so reading into a reused instance
		/// appends to what it already holds.
		/// </summary>
		private readonly List<int> _extra_task = new List<int>();
		[global::ProtoBuf.ProtoMember(6, Name=@"extra_task", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public List<int> extra_task
		{
			get { return _extra_task; }
		}
  
		/// <summary>
		/// Tag 7 string, key 3A ((7&lt;&lt;3)|2 = 58).
		/// </summary>
		private string _heromessage = string.Empty;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"heromessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string heromessage
		{
			get { return _heromessage; }
			set { _heromessage = value; }
		}
		private string _all_skill_account = string.Empty;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"all_skill_account", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string all_skill_account
		{
			get { return _all_skill_account; }
			set { _all_skill_account = value; }
		}
		/// <summary>
		/// Key byte 48 ((9&lt;&lt;3)|0 = 72). A duration of 0 is indistinguishable from not sending
		/// it.
		/// </summary>
		private int _duration;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"duration", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int duration
		{
			get { return _duration; }
			set { _duration = value; }
		}
		/// <summary>
		/// Tag 10 string, key 52 ((10&lt;&lt;3)|2 = 82). The field shares the name and string type
		/// of GetCTimeMsg.c_time, though the tag numbers differ.
		/// </summary>
		private string _c_time = string.Empty;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string c_time
		{
			get { return _c_time; }
			set { _c_time = value; }
		}
		/// <summary>
		/// Key byte 58 ((11&lt;&lt;3)|0 = 88).
		/// </summary>
		private int _buy_pantao;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"buy_pantao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int buy_pantao
		{
			get { return _buy_pantao; }
			set { _buy_pantao = value; }
		}
		/// <summary>
		/// Tag 12 gives key byte 60. Values above 127 need two or more varint bytes, for example
		/// 1000 encodes as 60 E8 07.
		/// </summary>
		private int _max_harm;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"max_harm", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int max_harm
		{
			get { return _max_harm; }
			set { _max_harm = value; }
		}
		/// <summary>
		/// Unknown tags from a sender with extra fields are stored here and written back out on
		/// re-serialization.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
