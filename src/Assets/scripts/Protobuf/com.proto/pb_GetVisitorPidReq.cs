/*
 * Defines GetVisitorPidReq, a protobuf-net message that sends one optional string, sdk_uid, under
 * tag 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetVisitorPidReq")]
	public class GetVisitorPidReq : IExtensible
	{
		public GetVisitorPidReq() {}
		
		/// <summary>
		/// Key byte 0A. An empty sdk_uid is the default and is not written, so the receiver sees
		/// the same empty value.
		/// </summary>
		private string _sdk_uid = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"sdk_uid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sdk_uid
		{
			get { return _sdk_uid; }
			set { _sdk_uid = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
