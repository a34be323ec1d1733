#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "SimpleEmaiMsgs")]
  [global::System.Serializable]
  public class SimpleEmaiMsgs : pb::IExtensible
{
      
    private readonly global::System.Collections.Generic.List<SimpleEmaiMsg> _simple_email_msg_list = new global::System.Collections.Generic.List<SimpleEmaiMsg>();
    [global::ProtoBuf.ProtoMember(1, Name = "simple_email_msg_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<SimpleEmaiMsg> simple_email_msg_list
    {
      get { return _simple_email_msg_list; }
    }

    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
