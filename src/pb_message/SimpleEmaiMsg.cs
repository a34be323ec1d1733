#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "SimpleEmaiMsg")]
  [global::System.Serializable]
  public class SimpleEmaiMsg : pb::IExtensible
{
      
    private long _id;
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name = "id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(long))]
    public long id
    {
      get { return _id; }
      set { _id = value; }
    }
    private string _time = string.Empty;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name = "time", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string time
    {
      get { return _time; }
      set { _time = value; }
    }
    private string _titel = string.Empty;
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name = "titel", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string titel
    {
      get { return _titel; }
      set { _titel = value; }
    }
    private string _addresser = string.Empty;
    [global::ProtoBuf.ProtoMember(4, IsRequired = false, Name = "addresser", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue("")]
    public string addresser
    {
      get { return _addresser; }
      set { _addresser = value; }
    }
    private bool _is_read;
    [global::ProtoBuf.ProtoMember(5, IsRequired = false, Name = "is_read", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool is_read
    {
      get { return _is_read; }
      set { _is_read = value; }
    }
    private bool _force;
    [global::ProtoBuf.ProtoMember(6, IsRequired = false, Name = "force", DataFormat = global::ProtoBuf.DataFormat.Default)]
    [global::System.ComponentModel.DefaultValue(default(bool))]
    public bool force
    {
      get { return _force; }
      set { _force = value; }
    }
    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
