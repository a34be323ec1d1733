/*
 * Defines GetAchievementReq, a protobuf-net message that carries one optional int, page_id, as a
 * varint under tag 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetAchievementReq")]
	public class GetAchievementReq : IExtensible
	{
		public GetAchievementReq() {}
		
		/// <summary>
		/// Key byte 08, then the value: page_id 300 encodes as 08 AC 02. A value of 0 equals the
		/// default and is not written, and a negative value takes ten bytes.
		/// </summary>
		private int _page_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"page_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int page_id
		{
			get { return _page_id; }
			set { _page_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
