/*
 * Declares a protobuf-net message holding many player values, namely identifiers, integer
 * counters, bool flags and times kept as strings, each a private field exposed through a property
 * and bound to a tag. Declaration order is not tag order here, and the tags skip many numbers, so
 * the number in each ProtoMember is what must stay stable. protobuf-net omits members at their
 * default, so zeros, false and empty strings cost no bytes. Unknown tags are kept in the extension
 * object and written back on serialize.
 */
using System;
using ProtoBuf;

namespace pb_message
{
    /// <summary>
    /// The contract name feeds generated schema only; nothing in the binary form refers to it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Player")]
    public class Player : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// protobuf-net calls this before applying fields from the stream, so any member absent from
      /// the payload keeps its initializer value: 0, false or empty.
      /// </summary>
      public Player() {}

      private string _id = string.Empty;
      /// <summary>
      /// id and sid are strings here, while PlayerHeroMsg carries player_id as an int; no
      /// conversion between them happens in this class.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"id", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string id
      {
        get { return _id; }
        set { _id = value; }
      }

      private string _sid = string.Empty;
      [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"sid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string sid
      {
        get { return _sid; }
        set { _sid = value; }
      }

      private int _level = default(int);
      /// <summary>
      /// Tag 3 is unused, so level starts at tag 4. A level of 0 is not written, so decoding cannot
      /// separate an explicit 0 from a missing value.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int level
      {
        get { return _level; }
        set { _level = value; }
      }

      private int _power = default(int);
      [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"power", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int power
      {
        get { return _power; }
        set { _power = value; }
      }

      private int _exp = default(int);
      /// <summary>
      /// Tag 6 is skipped before exp, and tags 8 to 10 after it; incoming data with those tags goes
      /// to the extension object rather than being dropped.
      /// </summary>
      [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int exp
      {
        get { return _exp; }
        set { _exp = value; }
      }

      private string _useId = string.Empty;
      /// <summary>
      /// useId is a member separate from id and account_id; this class keeps no relation among the
      /// three.
      /// </summary>
      [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"useId", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string useId
      {
        get { return _useId; }
        set { _useId = value; }
      }

      private int _yuanbao = default(int);
      /// <summary>
      /// Tag 13 is declared before tag 11 below; the tag, not the position of the declaration,
      /// identifies the field, so moving either declaration changes nothing a decoder sees.
      /// </summary>
      [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int yuanbao
      {
        get { return _yuanbao; }
        set { _yuanbao = value; }
      }

      private int _free_yuanbao = default(int);
      /// <summary>
      /// Int counters use varints: 100 fits in one byte and 1000 in two, while a negative value
      /// such as -5 takes ten bytes because TwosComplement sign-extends it.
      /// </summary>
      [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"free_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int free_yuanbao
      {
        get { return _free_yuanbao; }
        set { _free_yuanbao = value; }
      }

      private int _unlock_custom = default(int);
      [global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"unlock_custom", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int unlock_custom
      {
        get { return _unlock_custom; }
        set { _unlock_custom = value; }
      }

      private string _last_login_time = string.Empty;
      /// <summary>
      /// Times in this class are strings; the class imposes no format and does no parsing, so
      /// comparing or ordering them depends on the format of whatever text was stored.
      /// </summary>
      [global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"last_login_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string last_login_time
      {
        get { return _last_login_time; }
        set { _last_login_time = value; }
      }

      private int _metals = default(int);
      /// <summary>
      /// metals, wood, water, fire and soil are separate varint counters at tags 17 to 21; each
      /// defaults to 0 and is omitted when 0.
      /// </summary>
      [global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"metals", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int metals
      {
        get { return _metals; }
        set { _metals = value; }
      }

      private int _wood = default(int);
      [global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"wood", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int wood
      {
        get { return _wood; }
        set { _wood = value; }
      }

      private int _water = default(int);
      [global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"water", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int water
      {
        get { return _water; }
        set { _water = value; }
      }

      private int _fire = default(int);
      [global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"fire", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int fire
      {
        get { return _fire; }
        set { _fire = value; }
      }

      private int _soil = default(int);
      [global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"soil", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int soil
      {
        get { return _soil; }
        set { _soil = value; }
      }

      private int _immortal = default(int);
      [global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"immortal", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int immortal
      {
        get { return _immortal; }
        set { _immortal = value; }
      }

      private int _hungry = default(int);
      /// <summary>
      /// hungry at tag 23 is followed by feed_time at tag 25; tag 24 is unused.
      /// </summary>
      [global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"hungry", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int hungry
      {
        get { return _hungry; }
        set { _hungry = value; }
      }

      private string _feed_time = string.Empty;
      [global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"feed_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string feed_time
      {
        get { return _feed_time; }
        set { _feed_time = value; }
      }

      private int _feed_times = default(int);
      [global::ProtoBuf.ProtoMember(26, IsRequired = false, Name=@"feed_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int feed_times
      {
        get { return _feed_times; }
        set { _feed_times = value; }
      }

      private string _access_time = string.Empty;
      /// <summary>
      /// access_time has tag 42 but is declared between tags 26 and 29; tags 27 and 28 are unused.
      /// </summary>
      [global::ProtoBuf.ProtoMember(42, IsRequired = false, Name=@"access_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string access_time
      {
        get { return _access_time; }
        set { _access_time = value; }
      }

      private string _create_time = string.Empty;
      [global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"create_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string create_time
      {
        get { return _create_time; }
        set { _create_time = value; }
      }

      private string _login_time = string.Empty;
      [global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"login_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string login_time
      {
        get { return _login_time; }
        set { _login_time = value; }
      }

      private string _logout_time = string.Empty;
      [global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"logout_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string logout_time
      {
        get { return _logout_time; }
        set { _logout_time = value; }
      }

      private bool _fixation_gift = default(bool);
      /// <summary>
      /// Bool members are written as varint 0 or 1; false equals the default and is left out, so
      /// only true values appear on the wire.
      /// </summary>
      [global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"fixation_gift", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool fixation_gift
      {
        get { return _fixation_gift; }
        set { _fixation_gift = value; }
      }

      private string _ban_account_time = string.Empty;
      /// <summary>
      /// Tags 33 to 41 and 43 to 50 are unused, and ban_account_time resumes at 51. Field numbers
      /// above 15 already need a two-byte key, so the jump from 32 costs no extra space.
      /// </summary>
      [global::ProtoBuf.ProtoMember(51, IsRequired = false, Name=@"ban_account_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string ban_account_time
      {
        get { return _ban_account_time; }
        set { _ban_account_time = value; }
      }

      private int _max_energy_num = default(int);
      /// <summary>
      /// No setter here checks a range; any int, including a negative one, is stored and sent as
      /// given.
      /// </summary>
      [global::ProtoBuf.ProtoMember(52, IsRequired = false, Name=@"max_energy_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int max_energy_num
      {
        get { return _max_energy_num; }
        set { _max_energy_num = value; }
      }

      private string _sign_time = string.Empty;
      [global::ProtoBuf.ProtoMember(53, IsRequired = false, Name=@"sign_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string sign_time
      {
        get { return _sign_time; }
        set { _sign_time = value; }
      }

      private int _sign_times = default(int);
      /// <summary>
      /// sign_times and suppl_sign_times are independent counters; setting one leaves the other
      /// unchanged.
      /// </summary>
      [global::ProtoBuf.ProtoMember(54, IsRequired = false, Name=@"sign_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int sign_times
      {
        get { return _sign_times; }
        set { _sign_times = value; }
      }

      private int _suppl_sign_times = default(int);
      [global::ProtoBuf.ProtoMember(55, IsRequired = false, Name=@"suppl_sign_times", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int suppl_sign_times
      {
        get { return _suppl_sign_times; }
        set { _suppl_sign_times = value; }
      }

      private int _round = default(int);
      [global::ProtoBuf.ProtoMember(56, IsRequired = false, Name=@"round", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int round
      {
        get { return _round; }
        set { _round = value; }
      }

      private string _c_time = string.Empty;
      [global::ProtoBuf.ProtoMember(57, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string c_time
      {
        get { return _c_time; }
        set { _c_time = value; }
      }

      private string _off_line_time = string.Empty;
      /// <summary>
      /// off_line_time is another string time, separate from logout_time at tag 31; the class keeps
      /// no link between them.
      /// </summary>
      [global::ProtoBuf.ProtoMember(58, IsRequired = false, Name=@"off_line_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string off_line_time
      {
        get { return _off_line_time; }
        set { _off_line_time = value; }
      }

      private string _account_id = string.Empty;
      [global::ProtoBuf.ProtoMember(59, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string account_id
      {
        get { return _account_id; }
        set { _account_id = value; }
      }

      private string _old_accountid = string.Empty;
      /// <summary>
      /// account_id and old_accountid are both plain strings; nothing here moves a value from one
      /// to the other when either is set.
      /// </summary>
      [global::ProtoBuf.ProtoMember(60, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string old_accountid
      {
        get { return _old_accountid; }
        set { _old_accountid = value; }
      }

      private int _status = default(int);
      /// <summary>
      /// status is an int with default 0, so a status of 0 is never written and reads back the same
      /// as an absent one.
      /// </summary>
      [global::ProtoBuf.ProtoMember(61, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int status
      {
        get { return _status; }
        set { _status = value; }
      }

      private string _channel = string.Empty;
      [global::ProtoBuf.ProtoMember(62, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string channel
      {
        get { return _channel; }
        set { _channel = value; }
      }

      private int _down_load_step = default(int);
      [global::ProtoBuf.ProtoMember(63, IsRequired = false, Name=@"down_load_step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int down_load_step
      {
        get { return _down_load_step; }
        set { _down_load_step = value; }
      }

      private string _prepaid_flag = string.Empty;
      /// <summary>
      /// prepaid_flag is a string, unlike the bool flags after it, so it carries any text, and its
      /// empty default is omitted.
      /// </summary>
      [global::ProtoBuf.ProtoMember(64, IsRequired = false, Name=@"prepaid_flag", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue("")]
      public string prepaid_flag
      {
        get { return _prepaid_flag; }
        set { _prepaid_flag = value; }
      }

      private bool _first_pay_gift = default(bool);
      [global::ProtoBuf.ProtoMember(65, IsRequired = false, Name=@"first_pay_gift", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool first_pay_gift
      {
        get { return _first_pay_gift; }
        set { _first_pay_gift = value; }
      }

      private bool _buy_one = default(bool);
      /// <summary>
      /// buy_one and buy_ten are independent bools; setting one does not touch the other.
      /// </summary>
      [global::ProtoBuf.ProtoMember(66, IsRequired = false, Name=@"buy_one", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool buy_one
      {
        get { return _buy_one; }
        set { _buy_one = value; }
      }

      private bool _buy_ten = default(bool);
      [global::ProtoBuf.ProtoMember(67, IsRequired = false, Name=@"buy_ten", DataFormat = global::ProtoBuf.DataFormat.Default)]
      [global::System.ComponentModel.DefaultValue(default(bool))]
      public bool buy_ten
      {
        get { return _buy_ten; }
        set { _buy_ten = value; }
      }

      private int _new_gift = default(int);
      /// <summary>
      /// new_gift is an int rather than a bool, so it can hold values other than 0 and 1; 0 is
      /// omitted from the output.
      /// </summary>
      [global::ProtoBuf.ProtoMember(68, IsRequired = false, Name=@"new_gift", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      [global::System.ComponentModel.DefaultValue(default(int))]
      public int new_gift
      {
        get { return _new_gift; }
        set { _new_gift = value; }
      }
      /// <summary>
      /// Fields with tags this class lacks are stored here during deserialization and written back
      /// when the instance is serialized again, so such data survives a decode and re-encode.
      /// </summary>
      private ProtoBuf.IExtension extensionObject;

      /// <summary>
      /// Explicit interface implementation; the helper assigns a new store through the ref
      /// parameter only when createIfMissing is true.
      /// </summary>
      ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
