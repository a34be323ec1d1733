/*
 * Holds one request record of eleven optional scalar fields on tags 1 to 11, which protobuf-net
 * converts to and from the protobuf binary format. Eight fields are strings and three are 32-bit
 * ints. Every field starts at its DefaultValue, and protobuf-net skips such values when writing,
 * so a freshly built instance encodes to an empty payload. The properties only read and write
 * their backing fields, with no checks. Tags that this class does not declare are kept through the
 * IExtensible hook at the bottom.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  /// <summary>
  /// Only tag numbers and wire types reach the binary stream; the contract Name is not written.
  /// Changing a tag would make data written under the old number land in the extension store
  /// instead of the property.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name = "DungeonReq")]
  [global::System.Serializable]
  public class DungeonReq : pb::IExtensible
{
      
    private string _mac_addr = string.Empty;
    /// <summary>
    /// Tag 1 is a length-delimited string. For example, "ab" goes out as key byte 0x0A
    /// ((1&lt;&lt;3)|2), then length 0x02, then the two UTF-8 bytes. An empty value matches the
    /// DefaultValue of "" and writes nothing.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string mac_addr
    {
      get { return _mac_addr; }
      // The setter also accepts null, and the getter then returns null instead of the initial
      // empty string.
      set { _mac_addr = value; }
    }
    private string _udid = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string udid
    {
      get { return _udid; }
      set { _udid = value; }
    }
    private int _role_level;
    /// <summary>
    /// TwosComplement writes a plain varint. A role_level of 5 becomes 0x18 0x05 (key
    /// (3&lt;&lt;3)|0 = 24), 0 is skipped because of the DefaultValue, and a negative value costs
    /// ten bytes because it is sign-extended to 64 bits.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int role_level
    {
      get { return _role_level; }
      set { _role_level = value; }
    }
    private string _Scene_id = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "Scene_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Scene_id
    {
      get { return _Scene_id; }
      set { _Scene_id = value; }
    }
    private string _Unlock_Scene_time = string.Empty;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "Unlock_Scene_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Unlock_Scene_time
    {
      get { return _Unlock_Scene_time; }
      set { _Unlock_Scene_time = value; }
    }
    private int _customs_star;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "customs_star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int customs_star
    {
      get { return _customs_star; }
      set { _customs_star = value; }
    }
    private int _customs_id;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "customs_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int customs_id
    {
      get { return _customs_id; }
      set { _customs_id = value; }
    }
    private string _Unlock_time = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "Unlock_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string Unlock_time
    {
      get { return _Unlock_time; }
      set { _Unlock_time = value; }
    }
    private string _account_id = string.Empty;
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    private string _old_accountid = string.Empty;
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string old_accountid
    {
      get { return _old_accountid; }
      set { _old_accountid = value; }
    }
    private string _c_time = string.Empty;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    /// <summary>
    /// Lazily created store for fields whose tags this class does not declare. GetExtensionObject
    /// creates it only when createIfMissing is true, so such data survives a read-then-write round
    /// trip.
    /// </summary>
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
