/*
 * Defines GetSceneMsg, a protobuf-net message holding a repeated SceneMsg list under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetSceneMsg")]
	public class GetSceneMsg : IExtensible
	{
		public GetSceneMsg() {}
		
		/// <summary>
		/// Each SceneMsg is written as its own tag-1 length-delimited entry, and on read the
		/// entries are appended here in wire order.
		/// </summary>
		private readonly List<SceneMsg> _sceneMsgs = new List<SceneMsg>();
		[global::ProtoBuf.ProtoMember(1, Name=@"sceneMsgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<SceneMsg> sceneMsgs
		{
			get { return _sceneMsgs; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
