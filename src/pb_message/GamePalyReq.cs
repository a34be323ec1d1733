/*
 * Describes an eleven-field protobuf-net request on tags 1 to 11, mostly strings plus two 32-bit
 * ints. The properties are accessors without checks, and every field starts at its DefaultValue.
 * protobuf-net skips any field still at that default, so only assigned values reach the bytes.
 * Text values such as the two time strings and cost_food are carried verbatim, without parsing.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "GamePalyReq")]
  [global::System.Serializable]
  public class GamePalyReq : pb::IExtensible
{
      
    private string _time = string.Empty;
    /// <summary>
    /// time on tag 1 is independent of c_time on tag 9; this class never relates the two or fills
    /// either one.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string time
    {
      get { return _time; }
      set { _time = value; }
    }
    private string _mac_addr = string.Empty;
    /// <summary>
    /// A string key byte is (tag&lt;&lt;3)|2, so mac_addr uses 0x12. A value of "ab" encodes as
    /// 0x12 0x02 followed by two bytes, and an empty string is skipped.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mac_addr
    {
      get { return _mac_addr; }
      set { _mac_addr = value; }
    }
    private string _udid = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string udid
    {
      get { return _udid; }
      set { _udid = value; }
    }
    private int _role_level;
    /// <summary>
    /// role_level is an int here, encoded as a varint on tag 4 with key 0x20; for example, 30
    /// becomes 0x20 0x1E.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int role_level
    {
      get { return _role_level; }
      set { _role_level = value; }
    }
    private string _gameplay_name = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "gameplay_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string gameplay_name
    {
      get { return _gameplay_name; }
      set { _gameplay_name = value; }
    }
    private string _details = string.Empty;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "details", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string details
    {
      get { return _details; }
      set { _details = value; }
    }
    private int _cost_yuanbao;
    /// <summary>
    /// cost_yuanbao is a TwosComplement varint on tag 7 with key 0x38. For example, 200 becomes
    /// 0x38 0xC8 0x01, 0 is omitted, and a negative value takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "cost_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int cost_yuanbao
    {
      get { return _cost_yuanbao; }
      set { _cost_yuanbao = value; }
    }
    private string _cost_food = string.Empty;
    /// <summary>
    /// cost_food is a string rather than a number, so any text is accepted and sent as-is under tag
    /// 8.
    /// </summary>
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "cost_food", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string cost_food
    {
      get { return _cost_food; }
      set { _cost_food = value; }
    }
    private string _c_time = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private string _account_id = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    private string _old_accountid = string.Empty;
    /// <summary>
    /// old_accountid on tag 11 has key byte 0x5A ((11&lt;&lt;3)|2). It and the account string on
    /// tag 10 are both optional and independent of each other.
    /// </summary>
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string old_accountid
    {
      get { return _old_accountid; }
      set { _old_accountid = value; }
    }
    /// <summary>
    /// Store for fields with undeclared tags, created on demand by GetExtensionObject.
    /// </summary>
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
