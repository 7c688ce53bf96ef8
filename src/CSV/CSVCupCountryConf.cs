/// <summary>
/// The rows of CSV/CSVCupCountryConf, keyed by their first column (id).
/// </summary>
public class CSVCupCountryConf : CSVTable<CSVCupCountryConf, CSVCupCountryConf.Item>
{
	/// <summary>
	/// The config row is mostly int arrays, and this class fixes none of their lengths.
	/// </summary>
	public class Item
	{
		public int[] arrWallInfo;
		public int[] arrBound;
		public int[] arrEngCost;
		public int[] arrDmgRate;
		public int[] arrQixieDmg;
		public int nDmg2Zg;
		public int nTeamCap;
		public int nBuyBlCostLc;
		public int[] arrBuyResAdd;
		public int[] arrBuyResCost;
		/// <summary>
		/// dZGRewardRetio is the only double in the row; every other numeric field is int or int[].
		/// </summary>
		public double dZGRewardRetio;
		public int nMoveShanzeiCost;
		public int[] arrQixieRate;
		public int[] arrQixieFinalRate;
		public string strBuff1Description;
		public string strBuff4Description;
		/// <summary>
		/// The four timing fields are plain ints, and no unit is stated for them here.
		/// </summary>
		public int nResourcePeriod;
		public int nPeriodDuration;
		public int nPreDuration;
		public int nBattleDuration;
		public int[] arrResMax;
		public int nRaoxiCostBingli;
	}
}
