/*
 * Defines GetSignInfoMsg, a protobuf-net message combining a repeated SignResMsg list (tag 1) with
 * one bool (tag 2) and four optional ints (tags 3 to 6). Each scalar is omitted when it equals its
 * type's default (false or 0). A receiver therefore gets defaults for anything the sender left
 * unset.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetSignInfoMsg")]
	public class GetSignInfoMsg : IExtensible
	{
		public GetSignInfoMsg() {}
		
		/// <summary>
		/// Read-only list: each incoming tag-1 item is appended, so clear it before reusing the
		/// instance for another read.
		/// </summary>
		private readonly List<SignResMsg> _sign_res_msg = new List<SignResMsg>();
		[global::ProtoBuf.ProtoMember(1, Name=@"sign_res_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<SignResMsg> sign_res_msg
		{
			get { return _sign_res_msg; }
		}
		
		/// <summary>
		/// Written as a varint: true goes out as 10 01 ((2&lt;&lt;3)|0 = 16), while false equals
		/// the default and produces no bytes.
		/// </summary>
		private bool _can_sign;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"can_sign", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue(default(bool))]
		public bool can_sign
		{
			get { return _can_sign; }
			set { _can_sign = value; }
		}
		private int _sign_times;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sign_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int sign_times
		{
			get { return _sign_times; }
			set { _sign_times = value; }
		}
		/// <summary>
		/// Key byte 20 ((4&lt;&lt;3)|0 = 32). The value 3 encodes as 20 03.
		/// </summary>
		private int _suppl_sign_times;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"suppl_sign_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int suppl_sign_times
		{
			get { return _suppl_sign_times; }
			set { _suppl_sign_times = value; }
		}
		private int _round;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int round
		{
			get { return _round; }
			set { _round = value; }
		}
		/// <summary>
		/// Tag 6 gives key byte 30 ((6&lt;&lt;3)|0 = 48), and all tags 1 to 15 fit in a one-byte
		/// key.
		/// </summary>
		private int _sign_total_index;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"sign_total_index", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int sign_total_index
		{
			get { return _sign_total_index; }
			set { _sign_total_index = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
