/*
 * Defines GMReq, a protobuf-net message with four optional string fields under tags 1 to 4. On the
 * wire each field is a length-delimited string keyed by its tag number, and the serializer reads
 * it back into the matching property. Any field the class does not declare is kept in an extension
 * slot.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GMReq")]
	public class GMReq : IExtensible
	{
		public GMReq() {}
		
		/// <summary>
		/// Starts empty, which matches the DefaultValue below. An unset gm_id is therefore left off
		/// the wire and reads back as empty, not null.
		/// </summary>
		private string _gm_id = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"gm_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string gm_id
		{
			get { return _gm_id; }
			set { _gm_id = value; }
		}
		private string _account_id = string.Empty;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account_id
		{
			get { return _account_id; }
			set { _account_id = value; }
		}
		private string _old_accountid = string.Empty;
		/// <summary>
		/// Only the numeric tags go on the wire, not the Name strings. Renumbering a field breaks
		/// decoding against a peer that still uses the old number.
		/// </summary>
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string old_accountid
		{
			get { return _old_accountid; }
			set { _old_accountid = value; }
		}
		private string _udid = string.Empty;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		/// <summary>
		/// Filled only with tags this class does not map. A read-then-write round trip then keeps a
		/// newer peer's extra fields instead of dropping them.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
