/*
 * Holds one int status as a one-field protobuf-net message on tag 1; the field is left out of the
 * bytes when it is 0, because 0 equals its DefaultValue.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "GainYbMsg")]
  [global::System.Serializable]
  public class GainYbMsg : pb::IExtensible
{
      
    private int _status;
    /// <summary>
    /// A status of 3 encodes as 0x08 0x03, and a negative value takes the ten-byte varint form.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
