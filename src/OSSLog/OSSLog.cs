/*
 * Collects the names and entry points for gameplay analytics events, grouped by game area. EVENTID
 * holds one string constant per tracked metric, such as stamina, resource-point raids, field
 * levels and harvests, gacha pulls, souls, card quality and advancement, and research points and
 * level. The static classes Player, Fengdi, Level, Card, Tech and Friends expose static methods
 * for these events. Their parameters carry the values to report, for example counts per card
 * quality or per field level. None of the classes has fields or shared state.
 */
using UnityEngine;

namespace OSSLog
{
	//------------------------------------------
	//事件id
	public class EVENTID
	{
		//玩家体力
		public const string ms_strPower							= "power";    
		//抢夺资源点
		public const string ms_strRob							= "field_rob";
		//开启资源点的次数
		public const string ms_strFieldOpenCount				= "field_opened";
		//资源点等级
		public const string ms_strFieldLevels					= "field_levels";	
		//资源点收获
		public const string ms_strFieldHarvest					= "field_harvest";
		//行动力消耗
		public const string ms_strEnergyConssume				= "miliOrder_conssume";
		//行动力捐赠
		public const string ms_strDonateEnergy					= "miliOrder_donate";
		//行动力接受并使用捐赠
		public const string ms_strRecieveFriendshipPoint		= "friendShipPoint_recieve";
		//抽卡
		public const string ms_strGacha							= "gacha";
		//将魂
		public const string ms_strSoul							= "soul";
		//卡牌的品质（上阵）
		public const string ms_strCardQualityInTroops			= "cardQuality_inTroops";
		//卡牌的品质（在武将的身上放着）
		public const string ms_strCardQualityInFollowers		= "cardQuality_inFollowers";
		//卡牌的进阶情况（上阵）
		public const string ms_strCardAdvancementInTroops		= "cardAdvancement_inTroops";
		//卡牌的进阶情况（在武将的身上放着）
		public const string ms_strCardAdvancementInFollowers	= "cardAdvancement_inFollowers";
		//研究所的点数
		public const string ms_strTechPoint						= "tech_point";
		//研究所的等级
		public const string ms_strTechLevel						= "tech_level";
	}
	//------------------------------------------
	public class Player
	{ 	
		public static void GameStart()
		{
		}
		
		public static void GameEnd()
		{

		}
	
		public static void SetAccountID()
		{
		}
	
		//体力 剩余x点
		public static void PowerUp( int nPower )
		{
		}
	}
	//------------------------------------------
	public class Fengdi
	{
		/// <summary>
		/// 进入抢夺界面
		/// </summary>
		public static void Rob()
		{
		}
		
		
		/// <summary>
		/// 建设中的剩余封地数量
		/// </summary>
		public static void OpenCount( int  nCount )
		{
		}
	
		//每种等级的封地数量
		public static void Levels( int nLevel1, int nLevel2, int nLevel3, int nLevel4, int nLevel5, int nLevel6  )
		{
		}
	

		//收获的魂数
		public static void Havest( int nCardSoul )
		{
		}
	}
	//------------------------------------------
	public class Level
	{
		/// <summary>
		/// Passed to Level.Start, End and EnergyConssume to say which kind of level the event
		/// concerns.
		/// </summary>
		public enum ELevelType
		{
			/// <summary>
			/// The values run 0–2: normal, advanced, then challenge.
			/// </summary>
			normal 		= 0,	///普通
			advanced 	= 1,	///精英
			challenge 	= 2,	///挑战
		}
	
		//------------------------------------------
		//开始关卡
		public static void Start( ELevelType eType, int nLevelID )
		{
		}
	
		
		//结束关卡
		public static void End( ELevelType eType, int nLevel, bool bWin )
		{
		}
	

		//消耗多少体力
		public static void EnergyConssume( ELevelType eType, int nConssume )
		{
		}
	}
	//------------------------------------------
	public class Card
	{
		//在抽卡界面，根据抽的卡种类、品质
		//1金卡3银卡4普通卡
		public static void GachaResult( ECardLotteryType eType, ECardQuality eQuality,int nCardID)
		{
		}
	

		//卡的魂，剩余的魂数量：总共魂的获得量
		public static void Soul( int nGet, int nTotal )
		{
		}
	
	

		//卡品质 --上阵卡 
		public static void CardInTroops( int nGolden, int nSilvery, int nBlack, int nWhite )
		{
		}
	
		//卡品质,武将身上的卡
		public static void CardInFollowers( int nGolden, int nSilvery, int nBlack, int nWhite )
		{
		}
	
		//卡进阶(4个版本的进阶)
		public static void CardAdvancementInTroops( int nAdv1, int nAdv2, int nAdv3, int nAdv4, int nAdv5 )
		{
		}
	
		//武将身上的卡进阶
		public static void CardAdvancementInFollowers( int[] arrAdvs )
		{
		}
	}
	//------------------------------------------
	public class Tech
	{
		/// <summary>
		/// Lists the same three troop types that UpgradePercent takes one percentage for each.
		/// </summary>
		public enum EMiliType
		{
			spear 	= 0,
			archer 	= 1,
			cavalry = 2,
		}
	
		/// <summary>
		/// 研究所科技点数
		/// </summary>
		/// <param name="nTotal">总共获得科技点数</param>
		/// <param name="nAvailable">技能点数</param>
		public static void Points( int nTotal, int nAvailable )
		{
		}
	
		/// <summary>
		/// 研究所提升百分比
		/// </summary>
		/// <param name="nSpearPercent">矛兵提升比例 0表示不提升 </param>
		/// <param name="nArcherPercent">弓兵提升比例 0表示不提升 </param>
		/// <param name="nCalvaryPercent">骑兵提升比例 0表示不提升 </param>
		public static void UpgradePercent( int nSpearPercent, int nArcherPercent, int nCalvaryPercent )
		{
		}
	}
	//------------------------------------------
	public class Friends
	{
		//行动力捐赠
		public static void DonateEnergy()
		{
		}
	
		//行动力接受并使用捐赠
		public static void GetFriendshipPoint( int nPoints )
		{
		}
	}
}
