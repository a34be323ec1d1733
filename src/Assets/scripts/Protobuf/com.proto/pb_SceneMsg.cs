using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"SceneMsg")]
	public class SceneMsg : IExtensible
	{
		public SceneMsg() {}
		
		private int _scene_id;
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"scene_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int scene_id
		{
			get { return _scene_id; }
			set { _scene_id = value; }
		}
		private int _medal_amount;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"medal_amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int medal_amount
		{
			get { return _medal_amount; }
			set { _medal_amount = value; }
		}
		private int _task_amount;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"task_amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int task_amount
		{
			get { return _task_amount; }
			set { _task_amount = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
