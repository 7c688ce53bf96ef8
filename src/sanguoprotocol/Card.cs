/*Disable the warning 108 */
#pragma warning disable 108
#pragma warning disable 649
using System.Collections.Generic;
using ProtoBuf;

namespace sanguoprotocol {
	/// <summary>
	/// One card the player owns, as the server keeps it.
	/// </summary>
	[TypeIndex(tyindex=12)]
	[ProtoContract]
	public class OneCard{
		[ProtoMember(1, IsRequired = false, Name = "guid", DataFormat = DataFormat.TwosComplement)] 
		public int guid;

		/// <summary>
		/// The card's row in CSVCard.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "cardID", DataFormat = DataFormat.TwosComplement)] 
		public int cardID;

		[ProtoMember(3, IsRequired = false, Name = "caredLevel", DataFormat = DataFormat.TwosComplement)] 
		public int caredLevel;

		[ProtoMember(4, IsRequired = false, Name = "cardAdvLevel", DataFormat = DataFormat.TwosComplement)] 
		public int cardAdvLevel;

		/// <summary>
		/// Level of each stone slot, by ECardStoneType.
		/// </summary>
		[ProtoMember(5, IsRequired = false, Name = "arrStoneLevel", DataFormat = DataFormat.TwosComplement)] 
		public List<int> arrStoneLevel = new List<int>();

		/// <summary>
		/// Star of each stone slot, by ECardStoneType.
		/// </summary>
		[ProtoMember(6, IsRequired = false, Name = "arrStoneStar", DataFormat = DataFormat.TwosComplement)] 
		public List<int> arrStoneStar = new List<int>();

		[ProtoMember(7, IsRequired = false, Name = "locked", DataFormat = DataFormat.Default)] 
		public bool locked;

		/// <summary>
		/// Whether the card's awakening is active, its awakening experience, and the talent chosen
		/// at each awakening level (1 or 2, 0 when none).
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name = "juexingActive", DataFormat = DataFormat.Default)] 
		public bool juexingActive;

		[ProtoMember(9, IsRequired = false, Name = "juexingExp", DataFormat = DataFormat.TwosComplement)] 
		public int juexingExp;

		[ProtoMember(10, IsRequired = false, Name = "juexingTalent", DataFormat = DataFormat.TwosComplement)] 
		public List<int> juexingTalent = new List<int>();
	}


	// FILE: Card.cs   CMD: 14 (SC_MYCARDS)
	/// <summary>
	/// Every card of the player, and the collection bits (one bit per card index, set once a card
	/// was ever owned).
	/// </summary>
	[TypeIndex(tyindex=13)]
	[ProtoContract]
	public class SCDataCards{
		[ProtoMember(1, IsRequired = false, Name = "cards", DataFormat = DataFormat.Default)] 
		public List<OneCard> cards = new List<OneCard>();

		[ProtoMember(2, IsRequired = false, Name = "arrCollectFlag", DataFormat = DataFormat.Default)] 
		public byte[] arrCollectFlag;
	}


	/// <summary>
	/// A card as shown to others (a card shown in chat, a card tip): its identity and the
	/// attributes by source in the order base, tech, troop, stone, weapon, training, awakening,
	/// with the weapon it carries.
	/// </summary>
	[TypeIndex(tyindex=15)]
	[ProtoContract]
	public class SingleCard{
		[ProtoMember(1, IsRequired = false, Name = "cardID", DataFormat = DataFormat.TwosComplement)] 
		public int cardID;

		[ProtoMember(2, IsRequired = false, Name = "caredLevel", DataFormat = DataFormat.TwosComplement)] 
		public int caredLevel;

		[ProtoMember(3, IsRequired = false, Name = "cardAdvLevel", DataFormat = DataFormat.TwosComplement)] 
		public int cardAdvLevel;

		[ProtoMember(4, IsRequired = false, Name = "cardMiliType", DataFormat = DataFormat.TwosComplement)] 
		public int cardMiliType;

		[ProtoMember(5, IsRequired = false, Name = "cardActive", DataFormat = DataFormat.Default)] 
		public bool cardActive;

		[ProtoMember(6, IsRequired = false, Name = "cardJueXingExp", DataFormat = DataFormat.TwosComplement)] 
		public int cardJueXingExp;

		[ProtoMember(7, IsRequired = false, Name = "iBaseAtt", DataFormat = DataFormat.Default)] 
		public List<CardAttr> iBaseAtt = new List<CardAttr>();

		[ProtoMember(8, IsRequired = false, Name = "iWeapon", DataFormat = DataFormat.Default)] 
		public OneMagicWeapon iWeapon;
	}


	// FILE: Card.cs   CMD: 24 (CS_CARD_UPGRADE)
	[TypeIndex(tyindex=16)]
	[ProtoContract]
	public class CSCardUpgrade{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "cardguid", DataFormat = DataFormat.TwosComplement)] 
		public int cardguid;

		/// <summary>
		/// Levels to add.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = "levelnum", DataFormat = DataFormat.TwosComplement)] 
		public int levelnum;
	}


	// FILE: Card.cs   CMD: 25 (CS_CARD_ADVANCED)
	[TypeIndex(tyindex=17)]
	[ProtoContract]
	public class CSCardAdvanced{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		[ProtoMember(2, IsRequired = false, Name = "advcardguid", DataFormat = DataFormat.TwosComplement)] 
		public int advcardguid;

		/// <summary>
		/// The three cards given up for the advance.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = "sacrificeCardList", DataFormat = DataFormat.TwosComplement)] 
		public List<int> sacrificeCardList = new List<int>();
	}


	// FILE: Card.cs   CMD: 23 (CS_CARD_DECOMPOSE)
	[TypeIndex(tyindex=18)]
	[ProtoContract]
	public class CSCardDecompose{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		/// <summary>
		/// The cards to break up.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "cardguid", DataFormat = DataFormat.TwosComplement)] 
		public List<int> cardguid = new List<int>();
	}


	// FILE: Card.cs   CMD: 32 (CS_CARD_SMRITI_REQUEST)
	/// <summary>
	/// Moves a card's growth to another card (nOutCardGuid gives, nInCardGuid takes).
	/// </summary>
	[TypeIndex(tyindex=19)]
	[ProtoContract]
	public class CSCardSmritiRequest{
		[ProtoMember(1, IsRequired = false, Name = "nInCardGuid", DataFormat = DataFormat.TwosComplement)] 
		public int nInCardGuid;

		[ProtoMember(2, IsRequired = false, Name = "nOutCardGuid", DataFormat = DataFormat.TwosComplement)] 
		public int nOutCardGuid;

		[ProtoMember(3, IsRequired = false, Name = "nSmritiLevel", DataFormat = DataFormat.TwosComplement)] 
		public int nSmritiLevel;

		/// <summary>
		/// An ECardSmritiType.
		/// </summary>
		[ProtoMember(4, IsRequired = false, Name = "nSmritiType", DataFormat = DataFormat.TwosComplement)] 
		public int nSmritiType;
	}


	// FILE: Card.cs   CMD: 60 (CS_CARD_ADVSTAR_REQUEST)
	[TypeIndex(tyindex=20)]
	[ProtoContract]
	public class CSCardAdvStarRequest{
		[ProtoMember(1, IsRequired = false, Name = "nparentCardGuid", DataFormat = DataFormat.TwosComplement)] 
		public int nparentCardGuid;

		[ProtoMember(2, IsRequired = false, Name = "nextraCardGuid", DataFormat = DataFormat.TwosComplement)] 
		public int nextraCardGuid;

		[ProtoMember(3, IsRequired = false, Name = "targetCardCsvId", DataFormat = DataFormat.TwosComplement)] 
		public int targetCardCsvId;
	}


	// FILE: Card.cs   CMD: 27 (CS_LOTTERY_CARD)
	[TypeIndex(tyindex=21)]
	[ProtoContract]
	public class CSLotteryCard{
		[ProtoMember(1, IsRequired = false, Name = "prototype", DataFormat = DataFormat.TwosComplement)] 
		public int prototype;

		/// <summary>
		/// An ECardLotteryType.
		/// </summary>
		[ProtoMember(2, IsRequired = false, Name = "lotteryType", DataFormat = DataFormat.TwosComplement)] 
		public int lotteryType;

		[ProtoMember(3, IsRequired = false, Name = "times", DataFormat = DataFormat.TwosComplement)] 
		public int times;
	}


	// FILE: Card.cs   CMD: 28 (SC_LOTTERY_CARD)
	/// <summary>
	/// The drawn cards: the first is the best one; a first card with guid 0 marks a draw of several
	/// at once.
	/// </summary>
	[TypeIndex(tyindex=22)]
	[ProtoContract]
	public class SCLotteryCard{
		[ProtoMember(1, IsRequired = false, Name = "lieCard", DataFormat = DataFormat.Default)] 
		public List<OneCard> lieCard = new List<OneCard>();
	}


	// FILE: Card.cs   CMD: 923 (SC_CARD_TRANSFER_TO_BLOOD)
	/// <summary>
	/// The answer to turning a card into blood. ScriptMgr finds the protocol classes for the Lua
	/// scripts through this class's assembly; the C# code reads no field of it.
	/// </summary>
	[TypeIndex(tyindex=216)]
	[ProtoContract]
	public class SCTransferCardToBlood{
	}
}
#pragma warning restore 108
#pragma warning restore 649
