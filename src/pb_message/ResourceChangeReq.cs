#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "ResourceChangeReq")]
  [global::System.Serializable]
  public class ResourceChangeReq : pb::IExtensible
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
    private string _reason = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string reason
    {
      get { return _reason; }
      set { _reason = value; }
    }
    private string _details = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "details", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string details
    {
      get { return _details; }
      set { _details = value; }
    }
    private string _cost_item = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "cost_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string cost_item
    {
      get { return _cost_item; }
      set { _cost_item = value; }
    }
    private int _cost_stamina;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "cost_stamina", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cost_stamina
    {
      get { return _cost_stamina; }
      set { _cost_stamina = value; }
    }
    private int _stamina;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "stamina", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int stamina
    {
      get { return _stamina; }
      set { _stamina = value; }
    }
    private string _get_item = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "get_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string get_item
    {
      get { return _get_item; }
      set { _get_item = value; }
    }
    private string _get_hero = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "get_hero", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string get_hero
    {
      get { return _get_hero; }
      set { _get_hero = value; }
    }
    private string _c_time = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
