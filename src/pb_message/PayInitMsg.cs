/*
 * Declares a small protobuf-net message holding an integer status and three strings, each bound to
 * a tag; as with the other pb_message classes, values equal to 0 or empty are left off the wire
 * and unknown tags are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace pb_message
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PayInitMsg")]
    public class PayInitMsg : global::ProtoBuf.IExtensible
    {
      public PayInitMsg() {}

      private int _status = default(int);
      /// <summary>
      /// A status of 0 equals the default and is not written, so a decoder cannot tell an explicit
      /// 0 from a missing status.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int status
      {
        get { return _status; }
        set { _status = value; }
      }

      private string _id = string.Empty;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string id
      {
        get { return _id; }
        set { _id = value; }
      }

      private string _pay_url = string.Empty;
      /// <summary>
      /// Held as plain text; the class does no checking of its form, and a null assigned here is
      /// skipped when serializing.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pay_url", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string pay_url
      {
        get { return _pay_url; }
        set { _pay_url = value; }
      }

      private string _msg = string.Empty;
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string msg
      {
        get { return _msg; }
        set { _msg = value; }
      }
      private ProtoBuf.IExtension extensionObject;

      ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
