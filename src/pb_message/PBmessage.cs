/*
 * Protocol Buffers message contracts for protobuf-net: a logout log record, a logout request, a
 * mail record, and a payment-result request and message pair. Each class is a bag of properties
 * whose backing fields start at an empty string, zero or 0.0f. Each property carries a ProtoMember
 * tag, and that tag alone identifies it on the wire. protobuf-net does the serializing and parsing
 * by reading these attributes, so the classes hold no logic. Their only behaviour is IExtensible:
 * fields that arrive with undeclared tags are kept in a per-instance extension object, so they
 * survive a parse and re-serialize round trip.
 */
namespace pb_message
{
	/// <summary>
	/// The Name in ProtoContract is the message name protobuf-net uses when it emits a .proto
	/// schema. The binary encoding carries only tag numbers, so renaming the class or this Name
	/// leaves the bytes unchanged.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogoutLogReq")]
	public class LogoutLogReq : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Holds fields that were read with tags this class does not declare. It stays null until
		/// protobuf-net asks for it with createIfMissing true, so a message built in code and never
		/// parsed carries no extension storage.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		
		/// <summary>
		/// protobuf-net builds instances through this constructor when parsing and then assigns
		/// each tag it finds. Members absent from the input keep the field initializers below.
		/// </summary>
		public LogoutLogReq() {}
		
		/// <summary>
		/// Starting at string.Empty matches the DefaultValue("") attribute, so a fresh instance
		/// equals a parsed one whose ip was never sent. protobuf-net omits a member whose value
		/// equals its DefaultValue, so the receiver cannot tell an empty ip from an unset one.
		/// </summary>
		private string _ip = string.Empty;
		/// <summary>
		/// Tag 1 holding a string uses wire type 2, which gives the single key byte (1 &lt;&lt; 3)
		/// | 2 = 0x0A. A varint length and the UTF-8 bytes follow. IsRequired = false lets a reader
		/// accept input in which this tag is missing.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ip
		{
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
		private string _device_height = string.Empty;
		/// <summary>
		/// Screen dimensions are strings, not integers, so "1920" travels as four UTF-8 bytes plus
		/// key and length bytes. Nothing in this class checks that the text is numeric.
		/// </summary>
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"device_height", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string device_height
		{
			get { return _device_height; }
			set { _device_height = value; }
		}
		private string _device_width = string.Empty;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"device_width", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string device_width
		{
			get { return _device_width; }
			set { _device_width = value; }
		}
		private string _os_name = string.Empty;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"os_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string os_name
		{
			get { return _os_name; }
			set { _os_name = value; }
		}
		private string _os_ver = string.Empty;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"os_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string os_ver
		{
			get { return _os_ver; }
			set { _os_ver = value; }
		}
		private string _mac_addr = string.Empty;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mac_addr
		{
			get { return _mac_addr; }
			set { _mac_addr = value; }
		}
		private string _udid = string.Empty;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		private string _nation = string.Empty;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"nation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string nation
		{
			get { return _nation; }
			set { _nation = value; }
		}
		private string _isp = string.Empty;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"isp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string isp
		{
			get { return _isp; }
			set { _isp = value; }
		}
		private string _network = string.Empty;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"network", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string network
		{
			get { return _network; }
			set { _network = value; }
		}
		private string _app_channel = string.Empty;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"app_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string app_channel
		{
			get { return _app_channel; }
			set { _app_channel = value; }
		}
		private string _app_ver = string.Empty;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"app_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string app_ver
		{
			get { return _app_ver; }
			set { _app_ver = value; }
		}
		private string _account_id = string.Empty;
		/// <summary>
		/// Tag 15 is the last tag here whose key fits in one byte: (15 &lt;&lt; 3) | 2 = 122.
		/// </summary>
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account_id
		{
			get { return _account_id; }
			set { _account_id = value; }
		}
		private string _old_accountid = string.Empty;
		/// <summary>
		/// From tag 16 on, keys take two varint bytes. (16 &lt;&lt; 3) | 2 = 130 encodes as 0x82
		/// 0x01, so each non-empty field from here down costs one byte more than the fields above.
		/// </summary>
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string old_accountid
		{
			get { return _old_accountid; }
			set { _old_accountid = value; }
		}
		private string _logout_time = string.Empty;
		/// <summary>
		/// Times are carried as text. This class neither parses nor validates them, so whatever
		/// format the sender writes reaches the reader unchanged.
		/// </summary>
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"logout_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string logout_time
		{
			get { return _logout_time; }
			set { _logout_time = value; }
		}
		private string _c_time = string.Empty;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string c_time
		{
			get { return _c_time; }
			set { _c_time = value; }
		}
		private string _role_level = string.Empty;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"role_level", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string role_level
		{
			get { return _role_level; }
			set { _role_level = value; }
		}
		private string _hero_list = string.Empty;
		/// <summary>
		/// This is a single string, not a repeated field, so any list structure inside it belongs
		/// to the code that fills and reads it. Protobuf sees one length-delimited value.
		/// </summary>
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"hero_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string hero_list
		{
			get { return _hero_list; }
			set { _hero_list = value; }
		}
		/// <summary>
		/// Explicit IExtensible member that protobuf-net calls, not application code. Passing the
		/// field by ref lets Extensible.GetExtensionObject create the storage on first need. It
		/// returns null while nothing has been stored and createIfMissing is false.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Tags here do not follow declaration order. channel is tag 1 though declared after network,
	/// account_id is 19 while old_accountid is 18, and 20–22, 24, 26 and 28 are not declared at
	/// all. protobuf-net writes members in ascending tag order, so the byte layout follows the
	/// numbers, not this source order.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"LogoutReq")]
	public class LogoutReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		public LogoutReq() {}
		
		/// <summary>
		/// An int with TwosComplement is a plain varint: 300 encodes as 0xAC 0x02 after the key
		/// 0x10. Any negative value, such as -1, is sign-extended to 64 bits and takes 10 bytes.
		/// Zero is not written at all because it equals the DefaultValue.
		/// </summary>
		private int _c_id = default(int);
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"c_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int c_id
		{
			get { return _c_id; }
			set { _c_id = value; }
		}
		private int _pid = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pid", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int pid
		{
			get { return _pid; }
			set { _pid = value; }
		}
		/// <summary>
		/// Like every int here, login_type 0 is omitted on the wire, so a reader sees 0 both when
		/// it was sent as 0 and when it was absent.
		/// </summary>
		private int _login_type = default(int);
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"login_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int login_type
		{
			get { return _login_type; }
			set { _login_type = value; }
		}
		private string _ip = string.Empty;
		[global::ProtoBuf.ProtoMember(5, IsRequired = false, Name=@"ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ip
		{
			get { return _ip; }
			set { _ip = value; }
		}
		private string _ipv6 = string.Empty;
		[global::ProtoBuf.ProtoMember(6, IsRequired = false, Name=@"ipv6", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string ipv6
		{
			get { return _ipv6; }
			set { _ipv6 = value; }
		}
		private string _device_model = string.Empty;
		[global::ProtoBuf.ProtoMember(7, IsRequired = false, Name=@"device_model", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string device_model
		{
			get { return _device_model; }
			set { _device_model = value; }
		}
		private string _device_height = string.Empty;
		[global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"device_height", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string device_height
		{
			get { return _device_height; }
			set { _device_height = value; }
		}
		private string _device_width = string.Empty;
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"device_width", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string device_width
		{
			get { return _device_width; }
			set { _device_width = value; }
		}
		private string _os_name = string.Empty;
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"os_name", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string os_name
		{
			get { return _os_name; }
			set { _os_name = value; }
		}
		private string _os_ver = string.Empty;
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"os_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string os_ver
		{
			get { return _os_ver; }
			set { _os_ver = value; }
		}
		/// <summary>
		/// Defaults to empty like the other string fields. An unset mac_addr and an empty one
		/// serialize identically, so no key byte appears for either.
		/// </summary>
		private string _mac_addr = string.Empty;
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"mac_addr", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string mac_addr
		{
			get { return _mac_addr; }
			set { _mac_addr = value; }
		}
		private string _udid = string.Empty;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"udid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string udid
		{
			get { return _udid; }
			set { _udid = value; }
		}
		private string _nation = string.Empty;
		[global::ProtoBuf.ProtoMember(14, IsRequired = false, Name=@"nation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string nation
		{
			get { return _nation; }
			set { _nation = value; }
		}
		private string _isp = string.Empty;
		[global::ProtoBuf.ProtoMember(15, IsRequired = false, Name=@"isp", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string isp
		{
			get { return _isp; }
			set { _isp = value; }
		}
		private string _network = string.Empty;
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"network", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string network
		{
			get { return _network; }
			set { _network = value; }
		}
		/// <summary>
		/// Declared here but tagged 1, so it is written first, before c_id (tag 2). Moving this
		/// block in the source changes nothing on the wire. Changing the number would make a reader
		/// built with tag 1 see the value as an unknown field, which would then land in that
		/// reader's extension object.
		/// </summary>
		private int _channel = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"channel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int channel
		{
			get { return _channel; }
			set { _channel = value; }
		}
		private string _app_ver = string.Empty;
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"app_ver", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string app_ver
		{
			get { return _app_ver; }
			set { _app_ver = value; }
		}
		/// <summary>
		/// Tag 19 is higher than old_accountid's 18 even though account_id is declared first, so
		/// old_accountid precedes account_id on the wire. The key is (19 &lt;&lt; 3) | 2 = 154,
		/// encoded as 0x9A 0x01.
		/// </summary>
		private string _account_id = string.Empty;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"account_id", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string account_id
		{
			get { return _account_id; }
			set { _account_id = value; }
		}
		private string _old_accountid = string.Empty;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"old_accountid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string old_accountid
		{
			get { return _old_accountid; }
			set { _old_accountid = value; }
		}
		/// <summary>
		/// Tag 23 skips 20–22, and the next members use 25, 27 and 29. A new member must not reuse
		/// a number already declared in this class, or protobuf-net cannot map the tag to a single
		/// property.
		/// </summary>
		private string _role_level = string.Empty;
		[global::ProtoBuf.ProtoMember(23, IsRequired = false, Name=@"role_level", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string role_level
		{
			get { return _role_level; }
			set { _role_level = value; }
		}
		private string _online_time = string.Empty;
		[global::ProtoBuf.ProtoMember(25, IsRequired = false, Name=@"online_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string online_time
		{
			get { return _online_time; }
			set { _online_time = value; }
		}
		private string _last_operation = string.Empty;
		[global::ProtoBuf.ProtoMember(27, IsRequired = false, Name=@"last_operation", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string last_operation
		{
			get { return _last_operation; }
			set { _last_operation = value; }
		}
		/// <summary>
		/// exp_sum is a string even though it names a total, so arithmetic on it needs parsing by
		/// the caller.
		/// </summary>
		private string _exp_sum = string.Empty;
		[global::ProtoBuf.ProtoMember(29, IsRequired = false, Name=@"exp_sum", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string exp_sum
		{
			get { return _exp_sum; }
			set { _exp_sum = value; }
		}
		private string _scene = string.Empty;
		[global::ProtoBuf.ProtoMember(30, IsRequired = false, Name=@"scene", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string scene
		{
			get { return _scene; }
			set { _scene = value; }
		}
		private string _item_sum = string.Empty;
		[global::ProtoBuf.ProtoMember(31, IsRequired = false, Name=@"item_sum", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string item_sum
		{
			get { return _item_sum; }
			set { _item_sum = value; }
		}
		/// <summary>
		/// Unlike exp_sum and item_sum, which are text, this total is a varint int limited to the
		/// Int32 range. A value of 0 is omitted on the wire, like every other default.
		/// </summary>
		private int _yuanbao_sum = default(int);
		[global::ProtoBuf.ProtoMember(32, IsRequired = false, Name=@"yuanbao_sum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int yuanbao_sum
		{
			get { return _yuanbao_sum; }
			set { _yuanbao_sum = value; }
		}
		private string _create_time = string.Empty;
		[global::ProtoBuf.ProtoMember(33, IsRequired = false, Name=@"create_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string create_time
		{
			get { return _create_time; }
			set { _create_time = value; }
		}
		/// <summary>
		/// Here c_time has tag 34, unlike tag 18 in LogoutLogReq. Tags are scoped to each message,
		/// so the same property name carries different numbers in different classes.
		/// </summary>
		private string _c_time = string.Empty;
		[global::ProtoBuf.ProtoMember(34, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string c_time
		{
			get { return _c_time; }
			set { _c_time = value; }
		}
		/// <summary>
		/// Lazily created extension storage, kept per instance in extensionObject, the same
		/// mechanism as in LogoutLogReq.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Four-field record whose tags 1–4 are contiguous and all fit one-byte keys. For example,
	/// c_time's key is (4 &lt;&lt; 3) | 2 = 0x22.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MailReq")]
	public class MailReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		public MailReq() {}
		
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
		/// <summary>
		/// A varint int. Negative ids cost 10 bytes, and 0 is not written, so 0 cannot be told
		/// apart from a missing email_id.
		/// </summary>
		private int _email_id = default(int);
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"email_id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int email_id
		{
			get { return _email_id; }
			set { _email_id = value; }
		}
		private string _c_time = string.Empty;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"c_time", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string c_time
		{
			get { return _c_time; }
			set { _c_time = value; }
		}
		/// <summary>
		/// Returns this instance's extension storage, creating it only when createIfMissing is
		/// true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Three-field message with a numeric status, a text msg and a pay_method string. Nothing in
	/// this class ties status values to meanings.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapyResultMsg")]
	public class MapyResultMsg : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		public MapyResultMsg() {}
		
		/// <summary>
		/// A status of 0 equals the DefaultValue and is never serialized, so a reader cannot
		/// distinguish an explicit 0 from an absent status.
		/// </summary>
		private int _status = default(int);
		[global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int status
		{
			get { return _status; }
			set { _status = value; }
		}
		private string _msg = string.Empty;
		[global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"msg", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string msg
		{
			get { return _msg; }
			set { _msg = value; }
		}
		private string _pay_method = string.Empty;
		[global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pay_method", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string pay_method
		{
			get { return _pay_method; }
			set { _pay_method = value; }
		}
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

	/// <summary>
	/// Twenty-two fields with contiguous tags 1–22, mostly strings. Two money values are floats and
	/// three counters are ints; every member is optional and defaults to empty or zero.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"MapyResultReq")]
	public class MapyResultReq : global::ProtoBuf.IExtensible
	{
		private global::ProtoBuf.IExtension extensionObject;
		
		public MapyResultReq() {}
		
		private string _pay_channel = string.Empty;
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
		private string _user_ip = string.Empty;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"user_ip", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string user_ip
		{
			get { return _user_ip; }
			set { _user_ip = value; }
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
		/// <summary>
		/// goodscount is a varint int. A count of 0 is omitted, and a negative count would take 10
		/// bytes on the wire.
		/// </summary>
		private int _goodscount = default(int);
		[global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"goodscount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int goodscount
		{
			get { return _goodscount; }
			set { _goodscount = value; }
		}
		/// <summary>
		/// A FixedSize float uses wire type 5 and always four bytes: tag 10 gives the key (10
		/// &lt;&lt; 3) | 5 = 0x55, followed by the IEEE 754 single in little-endian order. As a
		/// 32-bit float it keeps about seven significant digits, so 123456.78 is stored as
		/// 123456.78125.
		/// </summary>
		private float _originalmoney = default(float);
		[global::ProtoBuf.ProtoMember(10, IsRequired = false, Name=@"originalmoney", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float originalmoney
		{
			get { return _originalmoney; }
			set { _originalmoney = value; }
		}
		/// <summary>
		/// ordermoney has the same four-byte float encoding and precision limit as originalmoney.
		/// 0.0f equals the DefaultValue and is omitted.
		/// </summary>
		private float _ordermoney = default(float);
		[global::ProtoBuf.ProtoMember(11, IsRequired = false, Name=@"ordermoney", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
		[global::System.ComponentModel.DefaultValue(default(float))]
		public float ordermoney
		{
			get { return _ordermoney; }
			set { _ordermoney = value; }
		}
		/// <summary>
		/// amount is an integer varint while the two money fields above are floats. Nothing here
		/// relates them, so any conversion between them belongs to the code that fills the message.
		/// </summary>
		private int _amount = default(int);
		[global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"amount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int amount
		{
			get { return _amount; }
			set { _amount = value; }
		}
		/// <summary>
		/// Currency is free text with no validation in this class. An empty string is not
		/// transmitted.
		/// </summary>
		private string _currency = string.Empty;
		[global::ProtoBuf.ProtoMember(13, IsRequired = false, Name=@"currency", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string currency
		{
			get { return _currency; }
			set { _currency = value; }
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
		/// Tag 16 is the first tag in this message that needs a two-byte key, (16 &lt;&lt; 3) | 2 =
		/// 0x82 0x01. The same applies to every tag below.
		/// </summary>
		private string _login_channel = string.Empty;
		[global::ProtoBuf.ProtoMember(16, IsRequired = false, Name=@"login_channel", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string login_channel
		{
			get { return _login_channel; }
			set { _login_channel = value; }
		}
		private string _sessionid = string.Empty;
		[global::ProtoBuf.ProtoMember(17, IsRequired = false, Name=@"sessionid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sessionid
		{
			get { return _sessionid; }
			set { _sessionid = value; }
		}
		private string _deviceid = string.Empty;
		[global::ProtoBuf.ProtoMember(18, IsRequired = false, Name=@"deviceid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string deviceid
		{
			get { return _deviceid; }
			set { _deviceid = value; }
		}
		private string _channel_gameid = string.Empty;
		[global::ProtoBuf.ProtoMember(19, IsRequired = false, Name=@"channel_gameid", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string channel_gameid
		{
			get { return _channel_gameid; }
			set { _channel_gameid = value; }
		}
		private string _sdk_version = string.Empty;
		[global::ProtoBuf.ProtoMember(20, IsRequired = false, Name=@"sdk_version", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string sdk_version
		{
			get { return _sdk_version; }
			set { _sdk_version = value; }
		}
		/// <summary>
		/// Because this is a string field, receipt content must be held as a .NET string, which
		/// protobuf-net writes as UTF-8. Its length prefix is a varint, so a receipt of 200 bytes
		/// gets a two-byte length (0xC8 0x01).
		/// </summary>
		private string _receipt_data = string.Empty;
		[global::ProtoBuf.ProtoMember(21, IsRequired = false, Name=@"receipt_data", DataFormat = global::ProtoBuf.DataFormat.Default)]
		[global::System.ComponentModel.DefaultValue("")]
		public string receipt_data
		{
			get { return _receipt_data; }
			set { _receipt_data = value; }
		}
		/// <summary>
		/// The last declared tag, 22. Like the other ints, a result_type of 0 is left out of the
		/// serialized bytes.
		/// </summary>
		private int _result_type = default(int);
		[global::ProtoBuf.ProtoMember(22, IsRequired = false, Name=@"result_type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		[global::System.ComponentModel.DefaultValue(default(int))]
		public int result_type
		{
			get { return _result_type; }
			set { _result_type = value; }
		}
		/// <summary>
		/// protobuf-net calls this to store or fetch unknown fields for this request. Storage is
		/// created into extensionObject only when createIfMissing is true.
		/// </summary>
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
	}

}
