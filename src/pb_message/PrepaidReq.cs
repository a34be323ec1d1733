#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "PrepaidReq")]
  [global::System.Serializable]
  public class PrepaidReq : pb::IExtensible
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
    private string _app_channel = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string app_channel
    {
      get { return _app_channel; }
      set { _app_channel = value; }
    }
    private string _c_time = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private int _cash;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "cash", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cash
    {
      get { return _cash; }
      set { _cash = value; }
    }
    private int _yuanbao;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int yuanbao
    {
      get { return _yuanbao; }
      set { _yuanbao = value; }
    }
    private int _left_free_yuanbao;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "left_free_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int left_free_yuanbao
    {
      get { return _left_free_yuanbao; }
      set { _left_free_yuanbao = value; }
    }
    private int _left_yuanbao;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "left_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int left_yuanbao
    {
      get { return _left_yuanbao; }
      set { _left_yuanbao = value; }
    }
    private string _mac_addr = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mac_addr
    {
      get { return _mac_addr; }
      set { _mac_addr = value; }
    }
    private string _sn = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "sn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string sn
    {
      get { return _sn; }
      set { _sn = value; }
    }
    private string _pay_channel = string.Empty;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "pay_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string pay_channel
    {
      get { return _pay_channel; }
      set { _pay_channel = value; }
    }
    private int _pay_method;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = "pay_method", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pay_method
    {
      get { return _pay_method; }
      set { _pay_method = value; }
    }
    private int _pay_state;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = "pay_state", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pay_state
    {
      get { return _pay_state; }
      set { _pay_state = value; }
    }
    private string _pay_time = string.Empty;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = "pay_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string pay_time
    {
      get { return _pay_time; }
      set { _pay_time = value; }
    }
    private string _prepaid_detail = string.Empty;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = "prepaid_detail", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string prepaid_detail
    {
      get { return _prepaid_detail; }
      set { _prepaid_detail = value; }
    }
    private int _role_level;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = "role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int role_level
    {
      get { return _role_level; }
      set { _role_level = value; }
    }
    private int _win_level;
    [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name = "win_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int win_level
    {
      get { return _win_level; }
      set { _win_level = value; }
    }
    private int _prepaid_type;
    [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name = "prepaid_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int prepaid_type
    {
      get { return _prepaid_type; }
      set { _prepaid_type = value; }
    }
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
