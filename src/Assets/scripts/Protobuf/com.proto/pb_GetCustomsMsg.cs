/*
 * Defines GetCustomsMsg, a protobuf-net message that wraps a repeated list of CustomMsg items
 * under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetCustomsMsg")]
	public class GetCustomsMsg : IExtensible
	{
		public GetCustomsMsg() {}
		
		/// <summary>
		/// The list is readonly with only a getter, so the deserializer appends each tag-1 item to
		/// it. Reading into a reused instance adds to the existing entries rather than replacing
		/// them.
		/// </summary>
		private readonly List<CustomMsg> _custom_msgs = new List<CustomMsg>();
		[global::ProtoBuf.ProtoMember(1, Name=@"custom_msgs", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<CustomMsg> custom_msgs
		{
			get { return _custom_msgs; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
