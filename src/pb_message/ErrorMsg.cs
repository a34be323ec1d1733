/*
 * Carries an int code and two strings as a three-field protobuf-net message on tags 1 to 3; each
 * field is optional and is skipped when it equals its DefaultValue.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "ErrorMsg")]
  [global::System.Serializable]
  public class ErrorMsg : pb::IExtensible
{
      
    private int _code;
    /// <summary>
    /// A code of 0 is not written at all, so a reader cannot tell 0 from an absent code. Under
    /// TwosComplement a negative code such as -1 fills ten varint bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "code", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int code
    {
      get { return _code; }
      set { _code = value; }
    }
    private string _msg = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string msg
    {
      get { return _msg; }
      set { _msg = value; }
    }
    private string _open_id = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "open_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string open_id
    {
      get { return _open_id; }
      set { _open_id = value; }
    }
    /// <summary>
    /// Extension store that keeps fields with unknown tags across a read and a rewrite.
    /// </summary>
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
