/// <summary>
/// The rows of CSV/CSVBattleWeather, keyed by their first column (id).
/// </summary>
public class CSVBattleWeather : CSVTable<CSVBattleWeather, CSVBattleWeather.Item>
{
	/// <summary>
	/// One weather row: nType and nLevel, then twenty float fields, fCure through fTroops.
	/// </summary>
	public class Item
	{
		public int id;
		public int nType;
		public int nLevel;
		/// <summary>
		/// This class stores the floats as read and applies none of them, so how each value affects
		/// a battle is decided by the code that uses it.
		/// </summary>
		public float fCure;
		public float fPhysics;
		public float fHand2Hand;
		public float fTuji;
		public float fYingji;
		public float fQiangji;
		public float fSheji;
		public float fGuanshe;
		public float fMagic;
		public float fSkill;
		public float fDot;
		public float fFire;
		public float fLighting;
		public float fIce;
		public float fPoision;
		public float fDantiao;
		public float fSpeed;
		public float fForce;
		public float fIntelligent;
		public float fTroops;
	}
}
