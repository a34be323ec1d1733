#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "AchievementMsg")]
  [global::System.Serializable]
  public class AchievementMsg : pb::IExtensible
{
      
    private int _achievement_id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "achievement_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int achievement_id
    {
      get { return _achievement_id; }
      set { _achievement_id = value; }
    }
    private bool _is_complete;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "is_complete", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_complete
    {
      get { return _is_complete; }
      set { _is_complete = value; }
    }
    private bool _is_get_reward;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "is_get_reward", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_get_reward
    {
      get { return _is_get_reward; }
      set { _is_get_reward = value; }
    }
    private int _process;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "process", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int process
    {
      get { return _process; }
      set { _process = value; }
    }
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
