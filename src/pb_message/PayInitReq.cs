/*
 * Declares a protobuf-net message of strings plus a double, ints and floats, each property bound
 * to a tag through ProtoMember. protobuf-net writes members by tag and drops those still at their
 * default. It keeps unknown tags in the extension object, so data using tags 10 or 15, unused
 * here, passes through unchanged. No member validates its value or refers to another, so any
 * relation between the price, money and amount fields is left to the code that fills them.
 */
using System;
using ProtoBuf;

namespace pb_message
{
    /// <summary>
    /// Only tag numbers reach the wire; the contract and member names feed schema generation, so
    /// wire compatibility rests on keeping each tag unchanged.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"PayInitReq")]
    public class PayInitReq : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Field initializers run in this constructor, which protobuf-net calls before reading the
      /// stream.
      /// </summary>
      public PayInitReq() {}

      /// <summary>
      /// Empty string is both the initial value and the declared default, so an untouched field is
      /// not written and a decoded message without tag 1 reads back as empty, not null.
      /// </summary>
      private string _pay_channel = string.Empty;
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pay_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string pay_channel
      {
        get { return _pay_channel; }
        set { _pay_channel = value; }
      }

      private string _goods_name = string.Empty;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"goods_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string goods_name
      {
        get { return _goods_name; }
        set { _goods_name = value; }
      }

      private double _price = default(double);
      /// <summary>
      /// A price of 0.0 equals the default and is omitted. price is a double while originalmoney
      /// and ordermoney are floats, so the same amount keeps different precision across them: 0.1
      /// in the double sits far closer to one tenth than 0.1 in a float.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(double))]
      public double price
      {
        get { return _price; }
        set { _price = value; }
      }

      private string _app_channel = string.Empty;
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string app_channel
      {
        get { return _app_channel; }
        set { _app_channel = value; }
      }

      private string _platform = string.Empty;
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string platform
      {
        get { return _platform; }
        set { _platform = value; }
      }

      private string _unum = string.Empty;
      [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"unum", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string unum
      {
        get { return _unum; }
        set { _unum = value; }
      }

      private string _udid = string.Empty;
      [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string udid
      {
        get { return _udid; }
        set { _udid = value; }
      }

      private string _username = string.Empty;
      [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"username", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string username
      {
        get { return _username; }
        set { _username = value; }
      }

      private string _login_channel = string.Empty;
      [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"login_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string login_channel
      {
        get { return _login_channel; }
        set { _login_channel = value; }
      }

      private string _ip = string.Empty;
      /// <summary>
      /// Tag 10 sits unused between login_channel and ip; tags need not be consecutive, so the gap
      /// has no effect on encoding.
      /// </summary>
      [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string ip
      {
        get { return _ip; }
        set { _ip = value; }
      }

      private string _sessionid = string.Empty;
      [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"sessionid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string sessionid
      {
        get { return _sessionid; }
        set { _sessionid = value; }
      }

      private string _sdk_version = string.Empty;
      [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"sdk_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string sdk_version
      {
        get { return _sdk_version; }
        set { _sdk_version = value; }
      }

      private string _cpid = string.Empty;
      [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"cpid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string cpid
      {
        get { return _cpid; }
        set { _cpid = value; }
      }

      private string _deviceid = string.Empty;
      /// <summary>
      /// Tag 15 is skipped as well; NoGetPayMsg uses 15 for udid, but a tag only has meaning within
      /// its own message, so that does not tie the two classes together.
      /// </summary>
      [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"deviceid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string deviceid
      {
        get { return _deviceid; }
        set { _deviceid = value; }
      }

      private string _channel_gameid = string.Empty;
      [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"channel_gameid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string channel_gameid
      {
        get { return _channel_gameid; }
        set { _channel_gameid = value; }
      }

      private string _devname = string.Empty;
      [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"devname", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string devname
      {
        get { return _devname; }
        set { _devname = value; }
      }

      private string _goodsid = string.Empty;
      [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"goodsid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string goodsid
      {
        get { return _goodsid; }
        set { _goodsid = value; }
      }

      private int _goodscount = default(int);
      /// <summary>
      /// goodscount and amount are varints: small non-negative values take one or two bytes, for
      /// example 300 takes two, and 0 is omitted.
      /// </summary>
      [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"goodscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int goodscount
      {
        get { return _goodscount; }
        set { _goodscount = value; }
      }

      private float _originalmoney = default(float);
      /// <summary>
      /// These floats keep about seven significant digits, so 9.99 reads back as the nearest float
      /// rather than exactly 9.99.
      /// </summary>
      [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"originalmoney", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      [global::System.ComponentModel.DefaultValue(default(float))]
      public float originalmoney
      {
        get { return _originalmoney; }
        set { _originalmoney = value; }
      }

      private float _ordermoney = default(float);
      [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"ordermoney", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      [global::System.ComponentModel.DefaultValue(default(float))]
      public float ordermoney
      {
        get { return _ordermoney; }
        set { _ordermoney = value; }
      }

      private int _amount = default(int);
      [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int amount
      {
        get { return _amount; }
        set { _amount = value; }
      }

      private string _currency = string.Empty;
      /// <summary>
      /// currency is plain text with an empty default; nothing in the class links it to the numeric
      /// amounts.
      /// </summary>
      [global::ProtoBuf.ProtoMember(24, IsRequired = false, Name=@"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string currency
      {
        get { return _currency; }
        set { _currency = value; }
      }
      /// <summary>
      /// Stays null until protobuf-net must store an unrecognised field or an extension value is
      /// accessed with createIfMissing true.
      /// </summary>
      private ProtoBuf.IExtension extensionObject;

      /// <summary>
      /// Passes the field by ref so the helper can assign a newly created store into it; with
      /// createIfMissing false it does not create one.
      /// </summary>
      ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
