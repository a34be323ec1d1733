#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "RegisterReq")]
  [global::System.Serializable]
  public class RegisterReq : pb::IExtensible
{
      
    private string _account_id = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    private string _app_ver = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "app_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string app_ver
    {
      get { return _app_ver; }
      set { _app_ver = value; }
    }
    private string _app_channel = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string app_channel
    {
      get { return _app_channel; }
      set { _app_channel = value; }
    }
    private string _device_model = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "device_model", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string device_model
    {
      get { return _device_model; }
      set { _device_model = value; }
    }
    private string _ip = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ip
    {
      get { return _ip; }
      set { _ip = value; }
    }
    private string _ipv6 = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "ipv6", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string ipv6
    {
      get { return _ipv6; }
      set { _ipv6 = value; }
    }
    private string _mac_addr = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mac_addr
    {
      get { return _mac_addr; }
      set { _mac_addr = value; }
    }
    private string _nation = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "nation", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string nation
    {
      get { return _nation; }
      set { _nation = value; }
    }
    private string _old_account_id = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "old_account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string old_account_id
    {
      get { return _old_account_id; }
      set { _old_account_id = value; }
    }
    private string _os_name = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "os_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string os_name
    {
      get { return _os_name; }
      set { _os_name = value; }
    }
    private string _os_ver = string.Empty;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "os_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string os_ver
    {
      get { return _os_ver; }
      set { _os_ver = value; }
    }
    private bool _is_visitor;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = "is_visitor", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_visitor
    {
      get { return _is_visitor; }
      set { _is_visitor = value; }
    }
    private string _channel = string.Empty;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = "channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string channel
    {
      get { return _channel; }
      set { _channel = value; }
    }
    private string _udid = string.Empty;
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = "udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string udid
    {
      get { return _udid; }
      set { _udid = value; }
    }
    private string _c_time = string.Empty;
    [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name = "c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private string _create_time = string.Empty;
    [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name = "create_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string create_time
    {
      get { return _create_time; }
      set { _create_time = value; }
    }
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
