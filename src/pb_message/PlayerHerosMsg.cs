using System;
using ProtoBuf;

namespace pb_message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerHerosMsg")]
    public class PlayerHerosMsg : global::ProtoBuf.IExtensible
    {
      public PlayerHerosMsg() {}

      private readonly global::System.Collections.Generic.List<PlayerHeroMsg> _playerHeros = new global::System.Collections.Generic.List<PlayerHeroMsg>();
      [global::ProtoBuf.ProtoMember(1, Name=@"playerHeros", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<PlayerHeroMsg> playerHeros
      {
        get { return _playerHeros; }
      }
      private ProtoBuf.IExtension extensionObject;

      ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
