/*
 * Declares a protobuf-net message class whose public properties each wrap a private field and are
 * bound to a fixed wire tag. protobuf-net reads and writes each property by its tag number. It
 * leaves out any value equal to its declared default. It keeps any tag it does not recognise in
 * the extension object, so that data survives a decode and re-encode. Strings start empty and
 * numbers start at zero, so a fresh instance and one decoded from an empty payload read the same.
 */
using System;
using ProtoBuf;

namespace pb_message
{
    /// <summary>
    /// The contract name is used only for schema output; the binary form carries just tag numbers,
    /// so renaming the class or a property keeps existing data readable while changing a tag does
    /// not.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"NoGetPayMsg")]
    public class NoGetPayMsg : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// protobuf-net calls this parameterless constructor before filling the instance from the
      /// stream; field initializers run here, so every member starts at the value its DefaultValue
      /// declares.
      /// </summary>
      public NoGetPayMsg() {}

      private string _pay_channel = string.Empty;
      /// <summary>
      /// Tags 4 and 13 are unused in this class; incoming data with those tags is not lost but goes
      /// to the extension object. With IsRequired false and an empty-string default, an empty value
      /// is not written, so a receiver sees empty and unset alike.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pay_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string pay_channel
      {
        get { return _pay_channel; }
        set { _pay_channel = value; }
      }

      private string _platform = string.Empty;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string platform
      {
        get { return _platform; }
        set { _platform = value; }
      }

      private string _username = string.Empty;
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string username
      {
        get { return _username; }
        set { _username = value; }
      }

      private string _sn = string.Empty;
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"sn", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string sn
      {
        get { return _sn; }
        set { _sn = value; }
      }

      private string _devname = string.Empty;
      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"devname", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string devname
      {
        get { return _devname; }
        set { _devname = value; }
      }

      private string _goodsid = string.Empty;
      [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"goodsid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string goodsid
      {
        get { return _goodsid; }
        set { _goodsid = value; }
      }

      private string _goods_info = string.Empty;
      [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"goods_info", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string goods_info
      {
        get { return _goods_info; }
        set { _goods_info = value; }
      }

      private int _goodscount = default(int);
      /// <summary>
      /// TwosComplement writes a plain varint: 1 takes one byte, while -1 is sign-extended to ten
      /// bytes. A count of 0 matches the default and is omitted entirely.
      /// </summary>
      [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"goodscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int goodscount
      {
        get { return _goodscount; }
        set { _goodscount = value; }
      }

      private float _originalmoney = default(float);
      /// <summary>
      /// FixedSize stores the float as four bytes whatever the value. A float keeps about seven
      /// significant digits, so 123456.78 is held as 123456.78125, and larger values lose the
      /// second decimal.
      /// </summary>
      [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"originalmoney", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      [global::System.ComponentModel.DefaultValue(default(float))]
      public float originalmoney
      {
        get { return _originalmoney; }
        set { _originalmoney = value; }
      }

      private float _ordermoney = default(float);
      [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ordermoney", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      [global::System.ComponentModel.DefaultValue(default(float))]
      public float ordermoney
      {
        get { return _ordermoney; }
        set { _ordermoney = value; }
      }

      private int _amount = default(int);
      [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int amount
      {
        get { return _amount; }
        set { _amount = value; }
      }

      private string _app_channel = string.Empty;
      [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string app_channel
      {
        get { return _app_channel; }
        set { _app_channel = value; }
      }

      private string _udid = string.Empty;
      [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string udid
      {
        get { return _udid; }
        set { _udid = value; }
      }
      /// <summary>
      /// Holds fields whose tags this class does not declare; it stays null until protobuf-net asks
      /// for it with createIfMissing true.
      /// </summary>
      private ProtoBuf.IExtension extensionObject;

      /// <summary>
      /// Explicit interface implementation, reachable only through an IExtensible reference; the
      /// helper assigns a new store into the field by ref when createIfMissing is true, and
      /// otherwise returns what is already there, which may be null.
      /// </summary>
      ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
