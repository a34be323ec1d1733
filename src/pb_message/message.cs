#pragma warning disable CS1591, CS0612, CS3021

namespace pb_message
{

    /// <summary>
    /// Holds fourteen string fields numbered 1 to 14. Each is IsRequired=false with a DefaultValue
    /// of "", so protobuf-net leaves out any field still equal to the empty string. An instance
    /// with only ip set to "ab" therefore encodes to the four bytes 0A 02 61 62 and nothing else.
    /// All values, the time fields included, are plain strings, so no parsing or format check
    /// happens here.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="ActivationReq")]
    public class ActivationReq : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Starting at string.Empty rather than null means that when a field is absent on the wire,
        /// decoding leaves "" in place. Readers then get an empty string, not null, unless a caller
        /// assigns null directly.
        /// </summary>
        private string _ip = string.Empty;
        /// <summary>
        /// DataFormat.Default on a string means a length-prefixed UTF-8 record. Field 1 gets the
        /// tag byte 0x0A, which is (1 &lt;&lt; 3) | 2 for the length-delimited wire type. Changing
        /// the number 1 breaks compatibility with bytes written under the old number; renaming the
        /// property does not.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ip
        {
            // The getter returns the stored value as is. Nothing trims, checks or normalises it,
            // and the same holds for every property in these classes.
            get { return _ip; }
            set { _ip = value; }
        }
        private string _ipv6 = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"ipv6", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string ipv6
        {
            get { return _ipv6; }
            set { _ipv6 = value; }
        }
        private string _device_model = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"device_model", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string device_model
        {
            get { return _device_model; }
            set { _device_model = value; }
        }
        private string _os_name = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"os_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string os_name
        {
            get { return _os_name; }
            set { _os_name = value; }
        }
        private string _os_ver = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"os_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string os_ver
        {
            get { return _os_ver; }
            set { _os_ver = value; }
        }
        private string _mac_addr = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mac_addr
        {
            get { return _mac_addr; }
            set { _mac_addr = value; }
        }
        private string _udid = string.Empty;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string udid
        {
            get { return _udid; }
            set { _udid = value; }
        }
        private string _nation = string.Empty;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"nation", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string nation
        {
            get { return _nation; }
            set { _nation = value; }
        }
        private string _app_channel = string.Empty;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string app_channel
        {
            get { return _app_channel; }
            set { _app_channel = value; }
        }
        private string _app_ver = string.Empty;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"app_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string app_ver
        {
            get { return _app_ver; }
            set { _app_ver = value; }
        }
        private string _c_time = string.Empty;
        /// <summary>
        /// c_time is carried as a string on the wire, so whatever text the sender puts in arrives
        /// unchanged. Comparing or ordering times needs parsing by the caller.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string c_time
        {
            get { return _c_time; }
            set { _c_time = value; }
        }
        private string _active_time = string.Empty;
        [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"active_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string active_time
        {
            get { return _active_time; }
            set { _active_time = value; }
        }
        private string _account_id = string.Empty;
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }
        private string _old_accountid = string.Empty;
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_accountid
        {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }
        /// <summary>
        /// This stores fields that arrive with numbers the class does not declare. It stays null
        /// until protobuf-net or a caller asks for it with createIfMissing set to true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        /// <summary>
        /// This is an explicit interface implementation, so it is reachable only through an
        /// IExtensible reference. It passes the field by ref, so Extensible.GetExtensionObject can
        /// create the store once and save it back into extensionObject. With createIfMissing false
        /// it just returns the current value, which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries an int, a repeated list of PlayerItemMsg and a string. protobuf-net writes members
    /// in ascending field number, so yuan_bao (1) goes out before player_items (2) even though it
    /// is declared second. Because the list has no setter, decoding into an existing instance adds
    /// to the items already in it rather than replacing them.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="BuyFoodMsg")]
    public class BuyFoodMsg : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// The field is readonly, so the list reference is never swapped. Callers change contents
        /// with Add or Clear. An empty list writes nothing, and decodes back to an empty list,
        /// never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<PlayerItemMsg> _player_items = new global::System.Collections.Generic.List<PlayerItemMsg>();
        /// <summary>
        /// Each element is written as its own length-delimited record with tag byte 0x12. Three
        /// items give three separate field-2 entries, and a reader adds them to the list in the
        /// order they arrive.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, Name=@"player_items", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<PlayerItemMsg> player_items
        {
            get { return _player_items; }
        }

        private int _yuan_bao;
        /// <summary>
        /// TwosComplement means a plain varint. yuan_bao = 300 encodes as 08 AC 02, while any
        /// negative value takes ten bytes, because the int is sign-extended to 64 bits first. A
        /// value of 0 equals the default and is left out.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"yuan_bao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int yuan_bao
        {
            get { return _yuan_bao; }
            set { _yuan_bao = value; }
        }
        private string _hero_message = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"hero_message", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string hero_message
        {
            get { return _hero_message; }
            set { _hero_message = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Declares thirteen fields numbered 1 to 11, 13 and 14. No property uses number 12, so a field
    /// 12 in incoming bytes is not mapped to a property and is kept in the extension store instead.
    /// Ints and strings are mixed, and each int left at 0 or string left at "" is omitted when
    /// encoding.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="BuyFoodReq")]
    public class BuyFoodReq : global::ProtoBuf.IExtensible
    {
        private int _type;
        /// <summary>
        /// type is a free int. The class places no limit on its range, so which values mean what is
        /// decided by whoever reads it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private string _time = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string time
        {
            get { return _time; }
            set { _time = value; }
        }
        private string _account_id = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }
        private string _old_accountid = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_accountid
        {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }
        private string _mac_addr = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string mac_addr
        {
            get { return _mac_addr; }
            set { _mac_addr = value; }
        }
        private string _udid = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string udid
        {
            get { return _udid; }
            set { _udid = value; }
        }
        private int _role_level;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"role_level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int role_level
        {
            get { return _role_level; }
            set { _role_level = value; }
        }
        private string _reason = string.Empty;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"reason", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string reason
        {
            get { return _reason; }
            set { _reason = value; }
        }
        private string _cost_yuanbao = string.Empty;
        /// <summary>
        /// cost_yuanbao is a string, while left_yuanbao is an int. Doing arithmetic with the two
        /// needs an explicit parse of this one.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"cost_yuanbao", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string cost_yuanbao
        {
            get { return _cost_yuanbao; }
            set { _cost_yuanbao = value; }
        }
        private int _food_id;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"food_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int food_id
        {
            get { return _food_id; }
            set { _food_id = value; }
        }
        private int _food_num;
        [global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"food_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int food_num
        {
            get { return _food_num; }
            set { _food_num = value; }
        }
        private int _left_yuanbao;
        /// <summary>
        /// The field number 13 gives varint tag byte 0x68 (13 &lt;&lt; 3). food_num at field 11
        /// gives 0x58, and food_id at field 10 gives 0x50.
        /// </summary>
        [global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"left_yuanbao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int left_yuanbao
        {
            get { return _left_yuanbao; }
            set { _left_yuanbao = value; }
        }
        private string _c_time = string.Empty;
        /// <summary>
        /// Field 14 as a length-delimited string gives tag byte 0x72, which is (14 &lt;&lt; 3) | 2.
        /// </summary>
        [global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string c_time
        {
            get { return _c_time; }
            set { _c_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Bundles an int status, an optional nested PlayerItemMsg and two int counters. Zero counters
    /// and a null nested message are not written. A reader therefore cannot tell a zero counter
    /// from one the sender never set.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="BuyTimeItemMsg")]
    public class BuyTimeItemMsg : global::ProtoBuf.IExtensible
    {
        private int _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        /// <summary>
        /// This defaults to null, and decoding leaves it null when field 2 is absent, so callers
        /// must check before using it. If field 2 appears more than once, protobuf merge rules
        /// combine the occurrences into one instance.
        /// </summary>
        private PlayerItemMsg _player_item_msg = null;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"player_item_msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public PlayerItemMsg player_item_msg
        {
            get { return _player_item_msg; }
            set { _player_item_msg = value; }
        }
        private int _remain_item_num;
        /// <summary>
        /// remain_item_num is a signed varint like the other ints, so a negative count is allowed
        /// by the type and costs ten bytes on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"remain_item_num", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int remain_item_num
        {
            get { return _remain_item_num; }
            set { _remain_item_num = value; }
        }
        private int _yuan_bao;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"yuan_bao", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int yuan_bao
        {
            get { return _yuan_bao; }
            set { _yuan_bao = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has a single int field. Because 0 equals the DefaultValue, an instance with item_id 0
    /// encodes to zero bytes and decodes the same as an empty message.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="BuyTimeItemReq")]
    public class BuyTimeItemReq : global::ProtoBuf.IExtensible
    {
        private int _item_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"item_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int item_id
        {
            get { return _item_id; }
            set { _item_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has the same shape as DungeonMsg: one int status at field 1. For equal status values the two
    /// encode to identical bytes, since protobuf does not write the type name. The receiver must
    /// know which class to decode into.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="ChangeSceneMsg")]
    public class ChangeSceneMsg : global::ProtoBuf.IExtensible
    {
        private int _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Mixes string code, subcode and status with a nested Player and an int type. Unlike the int
    /// status fields elsewhere in this namespace, status here is a string. player_id and player are
    /// stored independently, and nothing here keeps them in agreement.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="CheckUserMsg")]
    public class CheckUserMsg : global::ProtoBuf.IExtensible
    {
        private string _code = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"code", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string code
        {
            get { return _code; }
            set { _code = value; }
        }
        private string _subcode = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"subcode", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string subcode
        {
            get { return _subcode; }
            set { _subcode = value; }
        }
        private string _status = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string status
        {
            get { return _status; }
            set { _status = value; }
        }
        private string _player_id = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"player_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string player_id
        {
            get { return _player_id; }
            set { _player_id = value; }
        }
        private Player _player = null;
        /// <summary>
        /// Player starts as null and stays null when field 5 is missing from the bytes. A null is
        /// not written when encoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"player", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(null)]
        public Player player
        {
            get { return _player; }
            set { _player = value; }
        }
        private int _type;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds ten string fields numbered 1 to 10, all defaulting to "". Only those set to non-empty
    /// text take up bytes when the message is encoded.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="CheckUserReq")]
    public class CheckUserReq : global::ProtoBuf.IExtensible
    {
        private string _channel = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string channel
        {
            get { return _channel; }
            set { _channel = value; }
        }
        private string _platform = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"platform", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string platform
        {
            get { return _platform; }
            set { _platform = value; }
        }
        private string _sdk_uid = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"sdk_uid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string sdk_uid
        {
            get { return _sdk_uid; }
            set { _sdk_uid = value; }
        }
        private string _sessionid = string.Empty;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"sessionid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string sessionid
        {
            get { return _sessionid; }
            set { _sessionid = value; }
        }
        private string _version = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"version", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string version
        {
            get { return _version; }
            set { _version = value; }
        }
        private string _deviceid = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"deviceid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string deviceid
        {
            get { return _deviceid; }
            set { _deviceid = value; }
        }
        private string _channel_gameid = string.Empty;
        [global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"channel_gameid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string channel_gameid
        {
            get { return _channel_gameid; }
            set { _channel_gameid = value; }
        }
        private string _app_channel = string.Empty;
        [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string app_channel
        {
            get { return _app_channel; }
            set { _app_channel = value; }
        }
        private string _app_channel_test = string.Empty;
        [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"app_channel_test", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string app_channel_test
        {
            get { return _app_channel_test; }
            set { _app_channel_test = value; }
        }
        private string _udid = string.Empty;
        [global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string udid
        {
            get { return _udid; }
            set { _udid = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds two ints and one bool. Every field left at its default is omitted, so a fresh instance
    /// encodes to nothing.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="CustomMsg")]
    public class CustomMsg : global::ProtoBuf.IExtensible
    {
        private int _custom_id;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"custom_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int custom_id
        {
            get { return _custom_id; }
            set { _custom_id = value; }
        }
        private int _star;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"star", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int star
        {
            get { return _star; }
            set { _star = value; }
        }
        private bool _is_rewards;
        /// <summary>
        /// A bool with DataFormat.Default is written as a varint 0 or 1. false equals the default
        /// and is skipped, and true encodes as 18 01, with tag 0x18 = 3 &lt;&lt; 3.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"is_rewards", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue(default(bool))]
        public bool is_rewards
        {
            get { return _is_rewards; }
            set { _is_rewards = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Pairs three string fields with two ints. Any of them left at "" or 0 is omitted on encode.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="DailyTaskReq")]
    public class DailyTaskReq : global::ProtoBuf.IExtensible
    {
        private string _account_id = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }
        private string _old_accountid = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_accountid
        {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }
        private string _c_time = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string c_time
        {
            get { return _c_time; }
            set { _c_time = value; }
        }
        private int _is_get;
        /// <summary>
        /// is_get is an int, not a bool, so any int value passes through unchanged. Only 0 is
        /// omitted, because it matches the default.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"is_get", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int is_get
        {
            get { return _is_get; }
            set { _is_get = value; }
        }
        private int _daily_task_id;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"daily_task_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int daily_task_id
        {
            get { return _daily_task_id; }
            set { _daily_task_id = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Carries two identifier strings, two int values (baoshi and exp) and two string times,
    /// log_time and c_time. The code treats the two times as separate, unrelated fields.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="DigestionReq")]
    public class DigestionReq : global::ProtoBuf.IExtensible
    {
        private string _account_id = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }
        private string _old_accountid = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_accountid
        {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }
        private int _baoshi;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"baoshi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int baoshi
        {
            get { return _baoshi; }
            set { _baoshi = value; }
        }
        private int _exp;
        /// <summary>
        /// exp is a signed varint. Values up to 127 take one byte after the tag, 128 takes two, and
        /// any negative value takes ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int exp
        {
            get { return _exp; }
            set { _exp = value; }
        }
        private string _log_time = string.Empty;
        [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"log_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string log_time
        {
            get { return _log_time; }
            set { _log_time = value; }
        }
        private string _c_time = string.Empty;
        [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string c_time
        {
            get { return _c_time; }
            set { _c_time = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Holds three strings and an int type at field 4. Its first three fields have the same numbers
    /// and types as DailyTaskReq's, so those bytes would read into either class.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="DrawCardReq")]
    public class DrawCardReq : global::ProtoBuf.IExtensible
    {
        private string _account_id = string.Empty;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string account_id
        {
            get { return _account_id; }
            set { _account_id = value; }
        }
        private string _old_accountid = string.Empty;
        [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string old_accountid
        {
            get { return _old_accountid; }
            set { _old_accountid = value; }
        }
        private string _c_time = string.Empty;
        [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
        [global::System.ComponentModel.DefaultValue("")]
        public string c_time
        {
            get { return _c_time; }
            set { _c_time = value; }
        }
        private int _type;
        [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int type
        {
            get { return _type; }
            set { _type = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

    /// <summary>
    /// Has one int status field at field 1. With status 0 the message is empty on the wire.
    /// </summary>
    [global::System.Serializable, ProtoBuf.ProtoContract(Name="DungeonMsg")]
    public class DungeonMsg : global::ProtoBuf.IExtensible
    {
        private int _status;
        [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        [global::System.ComponentModel.DefaultValue(default(int))]
        public int status
        {
            get { return _status; }
            set { _status = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

}

#pragma warning restore CS1591, CS0612, CS3021
