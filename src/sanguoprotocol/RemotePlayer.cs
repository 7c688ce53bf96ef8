/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// Another player who comes into view in the city: who it is, its rank, and the warrior it
	/// shows with that warrior's skill.
	/// </summary>
	[TypeIndex(tyindex=164)]
	[ProtoContract]
	public class RemotePlayerInfo{
		[ProtoMember(1, IsRequired = false, Name = "playerid", DataFormat = DataFormat.TwosComplement)] 
		public int playerid;

		[ProtoMember(2, IsRequired = false, Name = "playername", DataFormat = DataFormat.Default)] 
		public string playername;

		[ProtoMember(3, IsRequired = false, Name = "avatarid", DataFormat = DataFormat.TwosComplement)] 
		public int avatarid;

		[ProtoMember(4, IsRequired = false, Name = "zhanLevel", DataFormat = DataFormat.TwosComplement)] 
		public int zhanLevel;

		[ProtoMember(5, IsRequired = false, Name = "coreWarriorCardId", DataFormat = DataFormat.TwosComplement)] 
		public int coreWarriorCardId;

		[ProtoMember(6, IsRequired = false, Name = "coreWarriorSkillId", DataFormat = DataFormat.TwosComplement)] 
		public int coreWarriorSkillId;
	}


	// FILE: RemotePlayer.cs   CMD: 44 (SC_POSITON_DIFFDATA)
	/// <summary>
	/// Another player in view walks somewhere.
	/// </summary>
	[TypeIndex(tyindex=165)]
	[ProtoContract]
	public class SCViewPositionDiffData{
		[ProtoMember(1, IsRequired = false, Name = "playerid", DataFormat = DataFormat.TwosComplement)] 
		public int playerid;

		[ProtoMember(2, IsRequired = false, Name = "destposx", DataFormat = DataFormat.FixedSize)] 
		public float destposx;

		[ProtoMember(3, IsRequired = false, Name = "destposz", DataFormat = DataFormat.FixedSize)] 
		public float destposz;

		[ProtoMember(4, IsRequired = false, Name = "zhanLevel", DataFormat = DataFormat.TwosComplement)] 
		public int zhanLevel;
	}


	// FILE: RemotePlayer.cs   CMD: 58 (SC_REMOTEPLAYER_DETAILEDINFO)
	/// <summary>
	/// Another player looked at closely: its strength and ranks, its soldier tech, whether it can
	/// be challenged (0: yes), and the cards of its troops.
	/// </summary>
	[TypeIndex(tyindex=166)]
	[ProtoContract]
	public class SCRemotePlayerDetailedInfo{
		[ProtoMember(1, IsRequired = false, Name = "iRemotePlayerID", DataFormat = DataFormat.TwosComplement)] 
		public int iRemotePlayerID;

		[ProtoMember(2, IsRequired = false, Name = "strRemotePlayerName", DataFormat = DataFormat.Default)] 
		public string strRemotePlayerName;

		[ProtoMember(3, IsRequired = false, Name = "iZhanValue", DataFormat = DataFormat.TwosComplement)] 
		public int iZhanValue;

		[ProtoMember(4, IsRequired = false, Name = "iZhanLvl", DataFormat = DataFormat.TwosComplement)] 
		public int iZhanLvl;

		[ProtoMember(5, IsRequired = false, Name = "iArenaLvl", DataFormat = DataFormat.TwosComplement)] 
		public int iArenaLvl;

		[ProtoMember(6, IsRequired = false, Name = "challengeDisable", DataFormat = DataFormat.TwosComplement)] 
		public int challengeDisable;

		[ProtoMember(7, IsRequired = false, Name = "iTechGong", DataFormat = DataFormat.TwosComplement)] 
		public int iTechGong;

		[ProtoMember(8, IsRequired = false, Name = "iTechQiang", DataFormat = DataFormat.TwosComplement)] 
		public int iTechQiang;

		[ProtoMember(9, IsRequired = false, Name = "iTechQi", DataFormat = DataFormat.TwosComplement)] 
		public int iTechQi;

		[ProtoMember(10, IsRequired = false, Name = "kTroopInfo", DataFormat = DataFormat.Default)] 
		public List<OneCard> kTroopInfo = new List<OneCard>();
	}
}
#pragma warning restore 108
#pragma warning restore 649
