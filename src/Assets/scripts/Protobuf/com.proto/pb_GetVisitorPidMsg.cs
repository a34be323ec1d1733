/*
 * Defines GetVisitorPidMsg, a protobuf-net message with one optional string, player_id, under tag
 * 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetVisitorPidMsg")]
	public class GetVisitorPidMsg : IExtensible
	{
		public GetVisitorPidMsg() {}
		
		/// <summary>
		/// This player_id is a length-delimited string, unlike the int of the same name in
		/// GetHerosReq. A value taken from here must be converted before use there.
		/// </summary>
		private string _player_id = string.Empty;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
