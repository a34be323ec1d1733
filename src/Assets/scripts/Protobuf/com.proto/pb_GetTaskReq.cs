/*
 * Defines GetTaskReq, a protobuf-net message with two optional ints, type (tag 1) and scene_id
 * (tag 2), both varints.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetTaskReq")]
	public class GetTaskReq : IExtensible
	{
		public GetTaskReq() {}
		
		/// <summary>
		/// Key byte 08. The value 2 encodes as 08 02, and 0 is left out.
		/// </summary>
		private int _type;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int type
		{
			get { return _type; }
			set { _type = value; }
		}
		/// <summary>
		/// Key byte 10 ((2&lt;&lt;3)|0 = 16). A scene_id of 0 is omitted and reads back as 0.
		/// </summary>
		private int _scene_id;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int scene_id
		{
			get { return _scene_id; }
			set { _scene_id = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
