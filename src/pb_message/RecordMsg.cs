#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "RecordMsg")]
  [global::System.Serializable]
  public class RecordMsg : pb::IExtensible
{
      
    private int _total_gold;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "total_gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_gold
    {
      get { return _total_gold; }
      set { _total_gold = value; }
    }
    private int _total_boss;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "total_boss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_boss
    {
      get { return _total_boss; }
      set { _total_boss = value; }
    }
    private int _total_yuanbao;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "total_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_yuanbao
    {
      get { return _total_yuanbao; }
      set { _total_yuanbao = value; }
    }
    private int _total_enemy_num;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "total_enemy_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_enemy_num
    {
      get { return _total_enemy_num; }
      set { _total_enemy_num = value; }
    }
    private int _total_nature_num;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "total_nature_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int total_nature_num
    {
      get { return _total_nature_num; }
      set { _total_nature_num = value; }
    }
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
