/*
 * Defines GetNoGetPayMsg, a protobuf-net message whose only content is a repeated NoGetPayMsg list
 * under tag 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace pb_message
{
	[Serializable, ProtoContract(Name=@"GetNoGetPayMsg")]
	public class GetNoGetPayMsg : IExtensible
	{
		public GetNoGetPayMsg() {}
		
		/// <summary>
		/// There is no setter, so deserialization adds each item to this existing list. An empty
		/// list writes no bytes and reads back empty, not null.
		/// </summary>
		private readonly List<NoGetPayMsg> _noget_pay_list = new List<NoGetPayMsg>();
		[global::ProtoBuf.ProtoMember(1, Name=@"noget_pay_list", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public List<NoGetPayMsg> noget_pay_list
		{
			get { return _noget_pay_list; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
}
