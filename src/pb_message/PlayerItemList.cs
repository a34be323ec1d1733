#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "PlayerItemList")]
  [global::System.Serializable]
  public class PlayerItemList : pb::IExtensible
{
      
    private readonly global::System.Collections.Generic.List<PlayerItemMsg> _player_item = new global::System.Collections.Generic.List<PlayerItemMsg>();
    [global::ProtoBuf.ProtoMember(1, Name = "player_item", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<PlayerItemMsg> player_item
    {
      get { return _player_item; }
    }

    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
