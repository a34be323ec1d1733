/*
 * Returns an int status and a repeated list of PlayerItemMsg entries as a two-field protobuf-net
 * message.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "GainEmaiAppendMsg")]
  [global::System.Serializable]
  public class GainEmaiAppendMsg : pb::IExtensible
{
      
    private int _status;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int status
    {
      get { return _status; }
      set { _status = value; }
    }

    
    /// <summary>
    /// The list is readonly and has no setter, so protobuf-net fills it by adding decoded items to
    /// this existing instance. Callers add to the list rather than replace it, and an empty list
    /// writes nothing.
    /// </summary>
    private readonly global::System.Collections.Generic.List<PlayerItemMsg> _player_item_msgs = new global::System.Collections.Generic.List<PlayerItemMsg>();
    /// <summary>
    /// Each element is written as its own length-delimited entry under tag 2, not packed.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, Name = "player_item_msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlayerItemMsg> player_item_msgs
    {
      get { return _player_item_msgs; }
    }

    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
