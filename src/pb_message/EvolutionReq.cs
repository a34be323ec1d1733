/*
 * Represents a five-field protobuf-net request of two strings and three 32-bit ints on tags 1 to
 * 5. The properties are plain accessors over fields initialised to their DefaultValue. Nothing is
 * validated here: the wire carries exactly what the caller assigned, minus any field still at its
 * default.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "EvolutionReq")]
  [global::System.Serializable]
  public class EvolutionReq : pb::IExtensible
{
      
    private string _account_id = string.Empty;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string account_id
    {
      get { return _account_id; }
      // Assigning null replaces the empty-string start value, and the getter then returns null.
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
    private int _hero_id;
    /// <summary>
    /// hero_id, item_id and star share one encoding, a TwosComplement varint. A value of 0 is
    /// dropped, and for example hero_id 1 becomes 0x18 0x01.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int hero_id
    {
      get { return _hero_id; }
      set { _hero_id = value; }
    }
    private int _item_id;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int item_id
    {
      get { return _item_id; }
      set { _item_id = value; }
    }
    private int _star;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int star
    {
      get { return _star; }
      set { _star = value; }
    }
    /// <summary>
    /// Keeps fields with unknown tags so they are written back on the next serialization.
    /// </summary>
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
