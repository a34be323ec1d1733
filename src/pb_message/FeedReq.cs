/*
 * Packs two account strings, an int and a time string into a four-field protobuf-net message on
 * tags 1 to 4. Each property stores what it is given, and any field left at its DefaultValue is
 * left out of the encoded bytes.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "FeedReq")]
  [global::System.Serializable]
  public class FeedReq : pb::IExtensible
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
    private int _add_baoshi;
    /// <summary>
    /// add_baoshi is a TwosComplement varint on tag 3. For example, 10 is sent as 0x18 0x0A and 0
    /// is omitted. A negative value takes ten bytes instead of being zigzag-packed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "add_baoshi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int add_baoshi
    {
      get { return _add_baoshi; }
      set { _add_baoshi = value; }
    }
    private string _c_time = string.Empty;
    /// <summary>
    /// c_time is carried as an opaque string; this class does not parse it or check its format.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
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
