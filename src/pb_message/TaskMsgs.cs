#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::ProtoBuf;
using scg = global::System.Collections.Generic;
namespace pb_message {
  
  [global::ProtoBuf.ProtoContract(Name = "TaskMsgs")]
  [global::System.Serializable]
  public class TaskMsgs : pb::IExtensible
{
      
    private readonly global::System.Collections.Generic.List<TaskMsg> _task_msgs = new global::System.Collections.Generic.List<TaskMsg>();
    [global::ProtoBuf.ProtoMember(1, Name = "task_msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<TaskMsg> task_msgs
    {
      get { return _task_msgs; }
    }

    private pb::IExtension extensionObject;
    global::ProtoBuf.IExtension pb::IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
#endregion

#pragma warning restore 1591, 0612, 3021
