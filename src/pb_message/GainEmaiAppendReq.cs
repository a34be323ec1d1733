/*
 * Sends a single 64-bit email_id as a one-field protobuf-net message on tag 1.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "GainEmaiAppendReq")]
  [global::System.Serializable]
  public class GainEmaiAppendReq : pb::IExtensible
{
      
    private long _email_id;
    /// <summary>
    /// This is a TwosComplement long. An id of 0 is omitted because of the DefaultValue, so a
    /// receiver cannot tell zero from an unset id, and a negative id takes ten bytes.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "email_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long email_id
    {
      get { return _email_id; }
      set { _email_id = value; }
    }
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
