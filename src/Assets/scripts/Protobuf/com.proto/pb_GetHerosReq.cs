/*
 * Defines GetHerosReq, a protobuf-net message with one optional int, player_id, encoded as a
 * varint under tag 1.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetHerosReq")]
	public class GetHerosReq : IExtensible
	{
		public GetHerosReq() {}
		
		/// <summary>
		/// A value of 0 matches DefaultValue and is skipped on write. A reader therefore can't tell
		/// an explicit 0 from an absent field: both give 0.
		/// </summary>
		private int _player_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int player_id
		{
			get { return _player_id; }
			set { _player_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
