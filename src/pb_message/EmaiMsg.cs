/*
 * Describes a protobuf-net message of nine optional fields on tags 1 to 9, mixing a 64-bit id,
 * strings and bools. Every field begins at its DefaultValue, which protobuf-net uses to skip
 * writing it, so only values a caller changes reach the stream. The properties are bare get/set
 * pairs, and the extension hook keeps any tags this type does not declare.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "EmaiMsg")]
  [global::System.Serializable]
  public class EmaiMsg : pb::IExtensible
{
      
    private long _email_id;
    /// <summary>
    /// A long under TwosComplement is a 64-bit varint. For example, 300 becomes 0xAC 0x02 after the
    /// key byte 0x08, and a negative id takes the full ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "email_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long email_id
    {
      get { return _email_id; }
      set { _email_id = value; }
    }
    private string _titel = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "titel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string titel
    {
      get { return _titel; }
      set { _titel = value; }
    }
    private string _content = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "content", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string content
    {
      get { return _content; }
      set { _content = value; }
    }
    private string _create_time = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "create_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string create_time
    {
      get { return _create_time; }
      set { _create_time = value; }
    }
    private bool _is_read;
    /// <summary>
    /// A bool goes out as a varint 0 or 1 with key byte 0x28 ((5&lt;&lt;3)|0). Since the
    /// DefaultValue is false, only true is written, and a missing field reads back as false.
    /// </summary>
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "is_read", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_read
    {
      get { return _is_read; }
      set { _is_read = value; }
    }
    private bool _is_append;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "is_append", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_append
    {
      get { return _is_append; }
      set { _is_append = value; }
    }
    private string _append = string.Empty;
    [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name = "append", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string append
    {
      get { return _append; }
      set { _append = value; }
    }
    private string _addresser = string.Empty;
    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name = "addresser", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string addresser
    {
      get { return _addresser; }
      set { _addresser = value; }
    }
    private bool _force;
    /// <summary>
    /// The same bool rule as is_read applies here: with tag 9 the key byte is 0x48, and false is
    /// never written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name = "force", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool force
    {
      get { return _force; }
      set { _force = value; }
    }
    /// <summary>
    /// Holds data under unknown tags for round trips, and is created only when GetExtensionObject
    /// is called with createIfMissing true.
    /// </summary>
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
