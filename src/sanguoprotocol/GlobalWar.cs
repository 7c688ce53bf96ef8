/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// A team-battle room as the room lists show it.
	/// </summary>
	[TypeIndex(tyindex=113)]
	[ProtoContract]
	public class GlobalWarRoomInfo{
		[ProtoMember(1, IsRequired = false, Name = "room_id", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id;

		[ProtoMember(2, IsRequired = false, Name = "master_name", DataFormat = DataFormat.Default)] 
		public string master_name;

		[ProtoMember(3, IsRequired = false, Name = "avg_fighting", DataFormat = DataFormat.TwosComplement)] 
		public uint avg_fighting;

		[ProtoMember(4, IsRequired = false, Name = "mem_count", DataFormat = DataFormat.TwosComplement)] 
		public uint mem_count;
	}


	[TypeIndex(tyindex=114)]
	[ProtoContract]
	public class GlobalWarRoomList{
		[ProtoMember(1, IsRequired = false, Name = "room_list", DataFormat = DataFormat.Default)] 
		public List<GlobalWarRoomInfo> room_list = new List<GlobalWarRoomInfo>();
	}


	// FILE: GlobalWar.cs   the rooms the player is invited to
	[TypeIndex(tyindex=115)]
	[ProtoContract]
	public class SCGlobalGetAllInviteList{
		[ProtoMember(1, IsRequired = false, Name = "room_list", DataFormat = DataFormat.Default)] 
		public GlobalWarRoomList room_list;
	}


	// FILE: GlobalWar.cs   the rooms waiting for members
	[TypeIndex(tyindex=116)]
	[ProtoContract]
	public class SCGlobalGetAllPreparingRooms{
		[ProtoMember(1, IsRequired = false, Name = "room_list", DataFormat = DataFormat.Default)] 
		public GlobalWarRoomList room_list;
	}


	/// <summary>
	/// A member of the player's team-battle room.
	/// </summary>
	[TypeIndex(tyindex=117)]
	[ProtoContract]
	public class GlobalWarRoomMemberInfo{
		[ProtoMember(1, IsRequired = false, Name = "player_id", DataFormat = DataFormat.TwosComplement)] 
		public uint player_id;

		[ProtoMember(2, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)] 
		public string name;

		[ProtoMember(3, IsRequired = false, Name = "fighting", DataFormat = DataFormat.TwosComplement)] 
		public uint fighting;

		[ProtoMember(4, IsRequired = false, Name = "title", DataFormat = DataFormat.TwosComplement)] 
		public uint title;
	}


	[TypeIndex(tyindex=118)]
	[ProtoContract]
	public class GlobalWarRoomMemberList{
		[ProtoMember(1, IsRequired = false, Name = "member_list", DataFormat = DataFormat.Default)] 
		public List<GlobalWarRoomMemberInfo> member_list = new List<GlobalWarRoomMemberInfo>();
	}


	// FILE: GlobalWar.cs   the player's team-battle room
	/// <summary>
	/// The player's room (room_id 0: none): its leader, its members and when it began to look for
	/// an opponent.
	/// </summary>
	[TypeIndex(tyindex=119)]
	[ProtoContract]
	public class SCNotifyGlobalRoomInfo{
		[ProtoMember(1, IsRequired = false, Name = "room_id", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id;

		[ProtoMember(2, IsRequired = false, Name = "master_id", DataFormat = DataFormat.TwosComplement)] 
		public uint master_id;

		[ProtoMember(3, IsRequired = false, Name = "player_list", DataFormat = DataFormat.Default)] 
		public GlobalWarRoomMemberList player_list;

		[ProtoMember(4, IsRequired = false, Name = "start_match_time", DataFormat = DataFormat.TwosComplement)] 
		public uint start_match_time;
	}


	// FILE: GlobalWar.cs   the online friends the room leader can invite
	[TypeIndex(tyindex=120)]
	[ProtoContract]
	public class SCGlobalWarCanInvitedFriendList{
		[ProtoMember(1, IsRequired = false, Name = "friend_list", DataFormat = DataFormat.Default)] 
		public List<FriendData> friend_list = new List<FriendData>();
	}


	/// <summary>
	/// The player's own standing in the cross-server war.
	/// </summary>
	[TypeIndex(tyindex=121)]
	[ProtoContract]
	public class GlobalWarPlayerInfo{
		[ProtoMember(1, IsRequired = false, Name = "room_id", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id;

		[ProtoMember(2, IsRequired = false, Name = "win_count", DataFormat = DataFormat.TwosComplement)] 
		public uint win_count;

		[ProtoMember(3, IsRequired = false, Name = "battle_count", DataFormat = DataFormat.TwosComplement)] 
		public uint battle_count;

		[ProtoMember(4, IsRequired = false, Name = "buy_battle_count", DataFormat = DataFormat.TwosComplement)] 
		public uint buy_battle_count;

		[ProtoMember(5, IsRequired = false, Name = "round_contribution", DataFormat = DataFormat.TwosComplement)] 
		public uint round_contribution;
	}


	/// <summary>
	/// The two rooms fighting each other and the war's stage.
	/// </summary>
	[TypeIndex(tyindex=122)]
	[ProtoContract]
	public class GlobalWarPairInfo{
		[ProtoMember(1, IsRequired = false, Name = "stage_idx", DataFormat = DataFormat.TwosComplement)] 
		public uint stage_idx;

		[ProtoMember(2, IsRequired = false, Name = "stage_end_time", DataFormat = DataFormat.TwosComplement)] 
		public uint stage_end_time;

		[ProtoMember(3, IsRequired = false, Name = "room_info_a", DataFormat = DataFormat.Default)] 
		public GlobalWarRoomInfo room_info_a;

		[ProtoMember(4, IsRequired = false, Name = "room_info_b", DataFormat = DataFormat.Default)] 
		public GlobalWarRoomInfo room_info_b;
	}


	/// <summary>
	/// A building of the war map (building_id 0: none): who holds it, the rooms holding its red
	/// and blue slots and their players in it, its state (2: being taken), and how far and how
	/// fast its capture goes (since conquere_time).
	/// </summary>
	[TypeIndex(tyindex=123)]
	[ProtoContract]
	public class GlobalWarBuildingState{
		[ProtoMember(1, IsRequired = false, Name = "building_id", DataFormat = DataFormat.TwosComplement)] 
		public uint building_id;

		[ProtoMember(2, IsRequired = false, Name = "owner_id", DataFormat = DataFormat.TwosComplement)] 
		public uint owner_id;

		[ProtoMember(3, IsRequired = false, Name = "state", DataFormat = DataFormat.TwosComplement)] 
		public uint state;

		[ProtoMember(4, IsRequired = false, Name = "room_id_red", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id_red;

		[ProtoMember(5, IsRequired = false, Name = "room_id_blue", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id_blue;

		[ProtoMember(6, IsRequired = false, Name = "player_count_red", DataFormat = DataFormat.TwosComplement)] 
		public uint player_count_red;

		[ProtoMember(7, IsRequired = false, Name = "player_count_blue", DataFormat = DataFormat.TwosComplement)] 
		public uint player_count_blue;

		[ProtoMember(8, IsRequired = false, Name = "conquere_time", DataFormat = DataFormat.TwosComplement)] 
		public uint conquere_time;

		[ProtoMember(9, IsRequired = false, Name = "conquere_left_percent", DataFormat = DataFormat.FixedSize)] 
		public float conquere_left_percent;

		[ProtoMember(10, IsRequired = false, Name = "conquere_percent_speed", DataFormat = DataFormat.FixedSize)] 
		public float conquere_percent_speed;
	}


	/// <summary>
	/// The room leader's order to gather at a building, and when it was given.
	/// </summary>
	[TypeIndex(tyindex=124)]
	[ProtoContract]
	public class GlobalWarCmd{
		[ProtoMember(1, IsRequired = false, Name = "building_id", DataFormat = DataFormat.TwosComplement)] 
		public uint building_id;

		[ProtoMember(2, IsRequired = false, Name = "send_time", DataFormat = DataFormat.TwosComplement)] 
		public uint send_time;
	}


	/// <summary>
	/// One player on the war map: where it is and goes (equal buildings: standing in one), its
	/// state (an EWarPlayerStateType), its tiredness and counts, and who it is.
	/// </summary>
	[TypeIndex(tyindex=125)]
	[ProtoContract]
	public class GlobalWarPlayerState{
		[ProtoMember(1, IsRequired = false, Name = "player_id", DataFormat = DataFormat.TwosComplement)] 
		public uint player_id;

		[ProtoMember(2, IsRequired = false, Name = "state", DataFormat = DataFormat.TwosComplement)] 
		public uint state;

		[ProtoMember(3, IsRequired = false, Name = "from_building_id", DataFormat = DataFormat.TwosComplement)] 
		public uint from_building_id;

		[ProtoMember(4, IsRequired = false, Name = "to_building_id", DataFormat = DataFormat.TwosComplement)] 
		public uint to_building_id;

		[ProtoMember(5, IsRequired = false, Name = "tired_layer", DataFormat = DataFormat.TwosComplement)] 
		public uint tired_layer;

		[ProtoMember(6, IsRequired = false, Name = "battle_count", DataFormat = DataFormat.TwosComplement)] 
		public uint battle_count;

		[ProtoMember(7, IsRequired = false, Name = "buy_battle_count", DataFormat = DataFormat.TwosComplement)] 
		public uint buy_battle_count;

		[ProtoMember(8, IsRequired = false, Name = "round_contribution", DataFormat = DataFormat.TwosComplement)] 
		public uint round_contribution;

		[ProtoMember(9, IsRequired = false, Name = "name", DataFormat = DataFormat.Default)] 
		public string name;

		[ProtoMember(10, IsRequired = false, Name = "level", DataFormat = DataFormat.TwosComplement)] 
		public uint level;

		[ProtoMember(11, IsRequired = false, Name = "fighting", DataFormat = DataFormat.TwosComplement)] 
		public uint fighting;

		[ProtoMember(12, IsRequired = false, Name = "room_id", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id;

		[ProtoMember(13, IsRequired = false, Name = "target_id", DataFormat = DataFormat.TwosComplement)] 
		public uint target_id;

		[ProtoMember(14, IsRequired = false, Name = "left_time", DataFormat = DataFormat.TwosComplement)] 
		public uint left_time;

		/// <summary>
		/// The card rows of the player's warriors.
		/// </summary>
		[ProtoMember(15, IsRequired = false, Name = "csv_ids", DataFormat = DataFormat.TwosComplement)] 
		public List<int> csv_ids = new List<int>();
	}


	// FILE: GlobalWar.cs   the whole war, kept as DTI_GlobalWarInfo
	[TypeIndex(tyindex=126)]
	[ProtoContract]
	public class SCGlobalWarInfo{
		[ProtoMember(1, IsRequired = false, Name = "player_info", DataFormat = DataFormat.Default)] 
		public GlobalWarPlayerInfo player_info;

		[ProtoMember(2, IsRequired = false, Name = "pair_info", DataFormat = DataFormat.Default)] 
		public GlobalWarPairInfo pair_info;

		[ProtoMember(3, IsRequired = false, Name = "cur_building_id", DataFormat = DataFormat.TwosComplement)] 
		public uint cur_building_id;

		[ProtoMember(4, IsRequired = false, Name = "room_title", DataFormat = DataFormat.TwosComplement)] 
		public uint room_title;

		[ProtoMember(5, IsRequired = false, Name = "building_states", DataFormat = DataFormat.Default)] 
		public List<GlobalWarBuildingState> building_states = new List<GlobalWarBuildingState>();

		[ProtoMember(6, IsRequired = false, Name = "self_state", DataFormat = DataFormat.Default)] 
		public GlobalWarPlayerState self_state;

		[ProtoMember(7, IsRequired = false, Name = "player_states", DataFormat = DataFormat.Default)] 
		public List<GlobalWarPlayerState> player_states = new List<GlobalWarPlayerState>();

		[ProtoMember(8, IsRequired = false, Name = "cmd", DataFormat = DataFormat.Default)] 
		public GlobalWarCmd cmd;
	}


	// FILE: GlobalWar.cs   one building and the players in it, kept as DTI_GlobalWarBuildingView
	[TypeIndex(tyindex=127)]
	[ProtoContract]
	public class SCGlobalWarViewBuilding{
		[ProtoMember(1, IsRequired = false, Name = "building_state", DataFormat = DataFormat.Default)] 
		public GlobalWarBuildingState building_state;

		[ProtoMember(2, IsRequired = false, Name = "players", DataFormat = DataFormat.Default)] 
		public List<GlobalWarPlayerState> players = new List<GlobalWarPlayerState>();
	}


	// FILE: GlobalWar.cs   kept as DTI_GlobalWarBuildingState
	[TypeIndex(tyindex=128)]
	[ProtoContract]
	public class SCGlobalWarNotifyBuildingState{
		[ProtoMember(1, IsRequired = false, Name = "state_info", DataFormat = DataFormat.Default)] 
		public List<GlobalWarBuildingState> state_info = new List<GlobalWarBuildingState>();
	}


	// FILE: GlobalWar.cs   kept as DTI_GlobalWarPlayerState
	[TypeIndex(tyindex=129)]
	[ProtoContract]
	public class SCGlobalWarNotifyPlayerState{
		[ProtoMember(1, IsRequired = false, Name = "player_state", DataFormat = DataFormat.Default)] 
		public List<GlobalWarPlayerState> player_state = new List<GlobalWarPlayerState>();
	}


	// FILE: GlobalWar.cs   kept as DTI_GlobalWarStage
	/// <summary>
	/// The war's stage (an EStageType) and when it ends.
	/// </summary>
	[TypeIndex(tyindex=130)]
	[ProtoContract]
	public class SCGlobalWarNotifyStage{
		[ProtoMember(1, IsRequired = false, Name = "stage_idx", DataFormat = DataFormat.TwosComplement)] 
		public uint stage_idx;

		[ProtoMember(2, IsRequired = false, Name = "stage_end_time", DataFormat = DataFormat.TwosComplement)] 
		public uint stage_end_time;
	}


	// FILE: GlobalWar.cs   kept as DTI_GlobalWarCmd
	[TypeIndex(tyindex=131)]
	[ProtoContract]
	public class SCGlobalWarMasterCmd{
		[ProtoMember(1, IsRequired = false, Name = "cmd", DataFormat = DataFormat.Default)] 
		public GlobalWarCmd cmd;
	}


	// FILE: GlobalWar.cs   a fight of the player begins
	/// <summary>
	/// The fight's record key, the opponent and the player's tiredness.
	/// </summary>
	[TypeIndex(tyindex=132)]
	[ProtoContract]
	public class SCGlobalWarNotifyPlayerBattle{
		[ProtoMember(1, IsRequired = false, Name = "battle_id", DataFormat = DataFormat.Default)] 
		public string battle_id;

		[ProtoMember(2, IsRequired = false, Name = "target_name", DataFormat = DataFormat.Default)] 
		public string target_name;

		[ProtoMember(3, IsRequired = false, Name = "tired_layer", DataFormat = DataFormat.TwosComplement)] 
		public uint tired_layer;
	}


	// FILE: GlobalWar.cs   the war is over
	[TypeIndex(tyindex=133)]
	[ProtoContract]
	public class SCGlobalWarNotifyBattleRlt{
		[ProtoMember(1, IsRequired = false, Name = "room_id_winner", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id_winner;

		[ProtoMember(2, IsRequired = false, Name = "room_id_loser", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id_loser;
	}


	/// <summary>
	/// One line of the war's news: what happened (an EBattleFeedType) between which sides and
	/// players, with its figures (extra_data a count or building, extra_data_1 a reward, extra_data_2
	/// the player who gets it).
	/// </summary>
	[TypeIndex(tyindex=134)]
	[ProtoContract]
	public class GlobalWarBattleFeed{
		[ProtoMember(1, IsRequired = false, Name = "op_type", DataFormat = DataFormat.TwosComplement)] 
		public uint op_type;

		[ProtoMember(2, IsRequired = false, Name = "room_id_1", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id_1;

		[ProtoMember(3, IsRequired = false, Name = "room_id_2", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id_2;

		[ProtoMember(4, IsRequired = false, Name = "name_1", DataFormat = DataFormat.Default)] 
		public string name_1;

		[ProtoMember(5, IsRequired = false, Name = "name_2", DataFormat = DataFormat.Default)] 
		public string name_2;

		[ProtoMember(6, IsRequired = false, Name = "extra_data", DataFormat = DataFormat.TwosComplement)] 
		public uint extra_data;

		[ProtoMember(7, IsRequired = false, Name = "extra_data_1", DataFormat = DataFormat.TwosComplement)] 
		public uint extra_data_1;

		[ProtoMember(8, IsRequired = false, Name = "extra_data_2", DataFormat = DataFormat.TwosComplement)] 
		public uint extra_data_2;
	}


	// FILE: GlobalWar.cs   the war's news
	[TypeIndex(tyindex=135)]
	[ProtoContract]
	public class SCGlobalWarBattleFeed{
		[ProtoMember(1, IsRequired = false, Name = "feeds", DataFormat = DataFormat.Default)] 
		public List<GlobalWarBattleFeed> feeds = new List<GlobalWarBattleFeed>();
	}


	/// <summary>
	/// A player's line in the war's kill ranking.
	/// </summary>
	[TypeIndex(tyindex=136)]
	[ProtoContract]
	public class GlobalWarPlayerScore{
		[ProtoMember(1, IsRequired = false, Name = "player_id", DataFormat = DataFormat.TwosComplement)] 
		public uint player_id;

		[ProtoMember(2, IsRequired = false, Name = "player_name", DataFormat = DataFormat.Default)] 
		public string player_name;

		[ProtoMember(3, IsRequired = false, Name = "rank", DataFormat = DataFormat.TwosComplement)] 
		public uint rank;

		[ProtoMember(4, IsRequired = false, Name = "round_contribution", DataFormat = DataFormat.TwosComplement)] 
		public uint round_contribution;

		[ProtoMember(5, IsRequired = false, Name = "round_win", DataFormat = DataFormat.TwosComplement)] 
		public uint round_win;

		[ProtoMember(6, IsRequired = false, Name = "room_id", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id;
	}


	// FILE: GlobalWar.cs   CMD: 237 (SC_GLOBAL_WAR_PLAYER_RANKING)
	/// <summary>
	/// The kill ranking of a pair of rooms, with the asking player's id.
	/// </summary>
	[TypeIndex(tyindex=137)]
	[ProtoContract]
	public class SCGlobalWarPlayerRanking{
		[ProtoMember(1, IsRequired = false, Name = "player_id", DataFormat = DataFormat.TwosComplement)] 
		public uint player_id;

		[ProtoMember(2, IsRequired = false, Name = "player_scores", DataFormat = DataFormat.Default)] 
		public List<GlobalWarPlayerScore> player_scores = new List<GlobalWarPlayerScore>();
	}


	// FILE: GlobalWar.cs   CMD: 226 (CS_REQ_GLOBAL_WAR_ACT)
	/// <summary>
	/// An act of the player in the war (an EWarActionType) on a player, room or building.
	/// </summary>
	[TypeIndex(tyindex=138)]
	[ProtoContract]
	public class CSReqGlobalWarAct{
		[ProtoMember(1, IsRequired = false, Name = "act_type", DataFormat = DataFormat.TwosComplement)] 
		public uint act_type;

		[ProtoMember(2, IsRequired = false, Name = "player_id", DataFormat = DataFormat.TwosComplement)] 
		public uint player_id;

		[ProtoMember(3, IsRequired = false, Name = "room_id", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id;

		[ProtoMember(4, IsRequired = false, Name = "building_id", DataFormat = DataFormat.TwosComplement)] 
		public uint building_id;
	}


	// FILE: GlobalWar.cs   CMD: 238 (CS_REQ_GLOBAL_WAR_BATTLE_FEED)
	[TypeIndex(tyindex=139)]
	[ProtoContract]
	public class CSReqGlobalWarBattleFeed{
		[ProtoMember(1, IsRequired = false, Name = "room_id_a", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id_a;

		[ProtoMember(2, IsRequired = false, Name = "room_id_b", DataFormat = DataFormat.TwosComplement)] 
		public uint room_id_b;
	}
}
#pragma warning restore 108
#pragma warning restore 649
