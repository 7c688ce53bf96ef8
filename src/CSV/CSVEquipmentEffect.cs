/// <summary>
/// The rows of CSV/CSVEquipmentEffect, keyed by their first column (id).
/// </summary>
public class CSVEquipmentEffect : CSVTable<CSVEquipmentEffect, CSVEquipmentEffect.Item>
{
	/// <summary>
	/// One row as plain fields; the four effect slots are separate fields, not arrays, so each is
	/// read by its own name.
	/// </summary>
	public class Item
	{
		public int id;
		public float fEffectRange;
		public int nShowFlag;
		public string strIcon;
		/// <summary>
		/// Each slot is an int type followed by a float amount with the same number.
		/// </summary>
		public int nEffectType1;
		public float fEffect1;
		public int nEffectType2;
		public float fEffect2;
		public int nEffectType3;
		public float fEffect3;
		public int nEffectType4;
		public float fEffect4;
		public int nLifeRound;
		public float fTriggerRange;
		public string strModel;
		public string strTriggerFx;
		public string strLastedFx;
		public string strTroopTriggerFx;
		public string strTroopLastedFx;
		public string strName;
	}
}
