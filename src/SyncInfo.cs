using UnityEngine;

/// <summary>
/// Plain data holder with public fields and no checks; every field keeps its default until a caller
/// sets it.
/// </summary>
public class SyncInfo {
	/// <summary>
	/// 操作类型
	/// </summary>
	public ECardOperation eOperation;

	/// <summary>
	/// 卡牌guid
	/// </summary>
	public int nGuid;

	/// <summary>
	/// 卡牌csv_id
	/// </summary>
	public int nCsvId;

	/// <summary>
	/// 卡牌等级
	/// </summary>
	public int nLevel;

	/// <summary>
	/// 卡牌进阶等级
	/// </summary>
	public int nAdvLevel;

	/// <summary>
	/// 卡牌下标
	/// </summary>
	public int nIndex;

	/// <summary>
	/// 卡牌值
	/// </summary>
	public int nValue;

	/// <summary>
	/// Leaves all fields at defaults, so eOperation starts as the enum's zero value.
	/// </summary>
	public SyncInfo() { }
}
