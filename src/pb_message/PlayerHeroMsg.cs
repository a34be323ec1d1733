/*
 * Declares a small protobuf-net message of three int members at tags 1 to 3, each written as a
 * varint and omitted when 0; unknown tags go to the extension object as in the other pb_message
 * classes.
 */
using System;
using ProtoBuf;

namespace pb_message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PlayerHeroMsg")]
    public class PlayerHeroMsg : global::ProtoBuf.IExtensible
    {
      public PlayerHeroMsg() {}

      private int _player_id = default(int);
      /// <summary>
      /// player_id is an int here while Player.id is a string, so the two cannot be compared
      /// without a conversion.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int player_id
      {
        get { return _player_id; }
        set { _player_id = value; }
      }

      private int _hero_id = default(int);
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"hero_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int hero_id
      {
        get { return _hero_id; }
        set { _hero_id = value; }
      }

      private int _stat = default(int);
      /// <summary>
      /// A stat of 0 is the default and is never written, so 0 and a missing value decode alike.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"stat", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int stat
      {
        get { return _stat; }
        set { _stat = value; }
      }
      private ProtoBuf.IExtension extensionObject;

      ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
