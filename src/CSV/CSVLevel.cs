/// <summary>
/// The rows of CSV/CSVLevel, keyed by their first column (id).
/// </summary>
public class CSVLevel : CSVTable<CSVLevel, CSVLevel.Item>
{
	/// <summary>
	/// One row: the five warrior slots are numbered from 0 and the four drop weapon slots from 1,
	/// so a loop over either needs its own start index.
	/// </summary>
	public class Item
	{
		public int id;
		public int nCardLotteryType;
		public int nWarrior0;
		public int nWarrior1;
		public int nWarrior2;
		public int nWarrior3;
		public int nWarrior4;
		public int nExtraType;
		public int nExtraNum;
		public int nItemNum;
		public int nNeedMilitaryOrder;
		public int nStrategy;
		public int nIconDummyIndex;
		public int nSectionID;
		/// <summary>
		/// An int, not a bool, so it holds whatever whole number the column gives.
		/// </summary>
		public int isCity;
		public int nLinkType;
		/// <summary>
		/// Stored as a string, unlike the int nSectionID.
		/// </summary>
		public string strSectionName;
		public string strChapterID;
		public string strChaperName;
		public string strDropWeaponDesc;
		public int nDropWeapon1;
		public int nDropWeapon2;
		public int nDropWeapon3;
		public int nDropWeapon4;
		public int nMap;
		public int nTaskGroupID;
		public int nNeedZhanli;
	}

	/// <summary>
	/// The kinds of scene, by scene id (the values of ELevel), as SYSSceneHelp sorts them.
	/// </summary>
	public class LevelType
	{
		/// <summary>
		/// Each constant is the int value of an ELevel member fixed at compile time, so code using
		/// it holds the number itself and needs rebuilding if ELevel changes.
		/// </summary>
		public const int Invalid = (int)ELevel.LVL_Start;
		public const int Tutorial = (int)ELevel.LVL_CharCreate;
		public const int City = (int)ELevel.LVL_Town;
		public const int Work = (int)ELevel.LVL_Jinzhou;
		public const int Office = (int)ELevel.LVL_Junying;
		public const int CombatNormal = (int)ELevel.LVL_BattleField_0;
		public const int CombatElite = (int)ELevel.LVL_BattleField_1;
		public const int GuildWarCombatNormal = (int)ELevel.LVL_Guild_Day;
		public const int GuildWarCombatElite = (int)ELevel.LVL_Guild_Night;
		public const int Dynasty = (int)ELevel.LVL_Guild_Battle;
		public const int WORLD_CUP = (int)ELevel.LVL_CupCountry;
		public const int CombatException = (int)ELevel.LVL_Disconnection;
	}
}
