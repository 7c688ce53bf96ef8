/// <summary>
/// Ranges mark families: physical up to 52, magic 101 to 156, others from 201.
/// </summary>
public enum EDamageType
{
	DT_None,
	DT_Physics,
	/// <summary>
	/// Normal physical kinds follow as 2 to 11, Hand2Hand at 3 and Chongfeng at 11.
	/// </summary>
	DT_Physics_Normal_Start,
	DT_Hand2Hand,
	DT_Tuji,
	DT_Yingji,
	DT_Qiangjian,
	DT_Sheji,
	DT_Guanchuansheji,
	DT_Zhanpo,
	DT_Jianluan,
	DT_Chongfeng,
	/// <summary>
	/// Physical skills begin at 50; Physics_End at 52 closes the physical range.
	/// </summary>
	DT_Physics_Skill_Start = 50,
	DT_ForceSkill = 51,
	DT_Physics_End = 52,
	/// <summary>
	/// Bounds of the skill and special damage kinds played as hits: those above DT_Cure and below
	/// DT_CreateChariot (the magic kinds), and those above DT_CreateHorse and below DT_Real.
	/// </summary>
	DT_Cure = 60,
	DT_CreateChariot = 160,
	DT_CreateHorse = 161,
	/// <summary>
	/// Magic normal kinds would follow 102; magic skills start at 150.
	/// </summary>
	DT_Magic = 101,
	DT_Magic_Normal_Start = 102,
	DT_Magic_Skill_Start = 150,
	DT_Skill = 151,
	DT_Fire = 152,
	DT_Lighting = 153,
	DT_Ice = 154,
	DT_Poison = 155,
	/// <summary>
	/// Maigc_End is 156, just past Poison at 155.
	/// </summary>
	DT_Maigc_End = 156,
	DT_Other = 201,
	DT_PK = 202,
	DT_Real = 203,
	/// <summary>
	/// DT_Count is 301, one past DT_Reflect at 300.
	/// </summary>
	DT_Reflect = 300,
	DT_Count = 301
}
