/*
 * Defines a nine-field protobuf-net request whose tag numbers are neither sequential nor in
 * declaration order: 3, 5, 6, 7 and 10 to 14, leaving 1, 2, 4, 8 and 9 unused. It mixes three
 * 32-bit ints with six strings, each stored without checks and omitted when at its DefaultValue.
 * Fields are matched by tag alone, so these exact numbers must be kept for a peer to read them.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "GainYbReq")]
  [global::System.Serializable]
  public class GainYbReq : pb::IExtensible
{
      
    private int _free_yuanbao;
    /// <summary>
    /// free_yuanbao is declared first but sits on tag 6. protobuf-net writes fields in ascending
    /// tag order, so reason (tag 3) comes out before it. A value of 5 encodes as 0x30 0x05.
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "free_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int free_yuanbao
    {
      get { return _free_yuanbao; }
      set { _free_yuanbao = value; }
    }
    private int _left_yuanbao;
    /// <summary>
    /// left_yuanbao is on tag 5 with key 0x28; for example, 100 gives 0x28 0x64.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "left_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int left_yuanbao
    {
      get { return _left_yuanbao; }
      set { _left_yuanbao = value; }
    }
    private string _reason = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string reason
    {
      get { return _reason; }
      set { _reason = value; }
    }
    private int _left_free_yuanbao;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "left_free_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int left_free_yuanbao
    {
      get { return _left_free_yuanbao; }
      set { _left_free_yuanbao = value; }
    }
    private string _role_level = string.Empty;
    /// <summary>
    /// role_level is declared as a string here, so it travels length-delimited on tag 10 with key
    /// byte 0x52 ((10&lt;&lt;3)|2). For example, "12" becomes 0x52 0x02 followed by two bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name = "role_level", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string role_level
    {
      get { return _role_level; }
      set { _role_level = value; }
    }
    private string _details = string.Empty;
    [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name = "details", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string details
    {
      get { return _details; }
      set { _details = value; }
    }
    private string _c_time = string.Empty;
    [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name = "c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string c_time
    {
      get { return _c_time; }
      set { _c_time = value; }
    }
    private string _account_id = string.Empty;
    [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name = "account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account_id
    {
      get { return _account_id; }
      set { _account_id = value; }
    }
    private string _old_accountid = string.Empty;
    /// <summary>
    /// Tag 14 still fits its key in one byte (114); tags above 15 would need two-byte keys.
    /// </summary>
    [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name = "old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string old_accountid
    {
      get { return _old_accountid; }
      set { _old_accountid = value; }
    }
    /// <summary>
    /// Keeps data under undeclared tags, including any found on 1, 2, 4, 8 or 9.
    /// </summary>
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
