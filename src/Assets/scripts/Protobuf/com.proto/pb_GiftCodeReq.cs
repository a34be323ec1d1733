/*
 * Defines GiftCodeReq, a protobuf-net message carrying one optional string, code, under tag 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GiftCodeReq")]
	public class GiftCodeReq : IExtensible
	{
		public GiftCodeReq() {}
		
		/// <summary>
		/// An empty code matches DefaultValue and is omitted, so the message body is then zero
		/// bytes long.
		/// </summary>
		private string _code = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string code
		{
			get { return _code; }
			set { _code = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
