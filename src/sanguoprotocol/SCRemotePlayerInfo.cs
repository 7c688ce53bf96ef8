/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
/*Last Edit Time: 2014-10-31 10:25*/
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	// FILE: SCRemotePlayerInfo.cs   CMD: 45
	[TypeIndex(tyindex=53)]
	[ProtoContract]
	public class SCViewPlayerAddList{
		/// <summary>
		/// Protobuf field 1, optional; the initializer means a message with no entries deserializes
		/// to an empty list.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = "changedlist", DataFormat = DataFormat.Default)] 
		public List<RemotePlayerInfo> changedlist = new List<RemotePlayerInfo>();
	}


	// FILE: SCRemotePlayerInfo.cs   CMD: 46
	[TypeIndex(tyindex=55)]
	[ProtoContract]
	public class SCViewPlayerRemoveList{
		/// <summary>
		/// Field 1, encoded as plain varint ints; receivers cast each id to uint.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = "playerid", DataFormat = DataFormat.TwosComplement)] 
		public List<int> playerid = new List<int>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
