/*
 * Defines GetEmailReq, a protobuf-net message that carries one optional 64-bit email_id as a
 * varint under tag 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetEmailReq")]
	public class GetEmailReq : IExtensible
	{
		public GetEmailReq() {}
		
		/// <summary>
		/// TwosComplement varint: small positive ids take a few bytes, negatives take ten. A value
		/// of 0 equals the default and is omitted, so zero and "not sent" look the same.
		/// </summary>
		private long _email_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"email_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(long))]
		public long email_id
		{
			get { return _email_id; }
			set { _email_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
