#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "AchievementDetailReq")]
  [global::System.Serializable]
  public class AchievementDetailReq : pb::IExtensible
{
      
    private string _account_id = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    private string _old_accountid = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string old_accountid
    {
      get { return _old_accountid; }
      set { _old_accountid = value; }
    }
    private int _build_num;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "build_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int build_num
    {
      get { return _build_num; }
      set { _build_num = value; }
    }
    private string _c_time = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private int _customs_star;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "customs_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int customs_star
    {
      get { return _customs_star; }
      set { _customs_star = value; }
    }
    private int _destory_num;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "destory_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int destory_num
    {
      get { return _destory_num; }
      set { _destory_num = value; }
    }
    private int _detail_style;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "detail_style", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int detail_style
    {
      get { return _detail_style; }
      set { _detail_style = value; }
    }
    private int _extra_task;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "extra_task", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int extra_task
    {
      get { return _extra_task; }
      set { _extra_task = value; }
    }
    private int _free_yuanbao;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "free_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int free_yuanbao
    {
      get { return _free_yuanbao; }
      set { _free_yuanbao = value; }
    }
    private int _group_id;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "group_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int group_id
    {
      get { return _group_id; }
      set { _group_id = value; }
    }
    private int _item_num;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_num
    {
      get { return _item_num; }
      set { _item_num = value; }
    }
    private int _killboss_num;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = "killboss_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int killboss_num
    {
      get { return _killboss_num; }
      set { _killboss_num = value; }
    }
    private int _killmon_num;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = "killmon_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int killmon_num
    {
      get { return _killmon_num; }
      set { _killmon_num = value; }
    }
    private int _levelup_num;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = "levelup_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int levelup_num
    {
      get { return _levelup_num; }
      set { _levelup_num = value; }
    }
    private int _sell_num;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = "sell_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int sell_num
    {
      get { return _sell_num; }
      set { _sell_num = value; }
    }
    private int _skill_num;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = "skill_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int skill_num
    {
      get { return _skill_num; }
      set { _skill_num = value; }
    }
    private int _yuanbao;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = "yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int yuanbao
    {
      get { return _yuanbao; }
      set { _yuanbao = value; }
    }
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
