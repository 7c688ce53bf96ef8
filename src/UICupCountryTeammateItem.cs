/*
 * Fills one draggable list row from a UITeammateItemData. It shows the teammate's name, a rank
 * text that SYSCupCountrySystem derives from zhangong, the bingli value, and the icon and name of
 * the equipped qixie.
 */
using UnityEngine;

public class UICupCountryTeammateItem : UIDragBaseItem
{
	public UILabel 	  m_kTeammateName;
	public UILabel 	  m_kTeammateJunjie;
	public UILabel 	  m_kTeammateBingli;
	public UITexture m_kTeammateEquipIcon;
    public UILabel m_kTeammateEquipStr;
	
	private sanguoprotocol.CCPlayer teammateInfo;

	public class UITeammateItemData
	{
		public sanguoprotocol.CCPlayer teammate;
	}
	
	#region implemented abstract members of UIDragBaseItem
	
	protected override void OnDragSelect (bool selected)
	{
		
	}
	
	protected override void RefreshData ()
	{
		// Data must be a UITeammateItemData with a non-null teammate, because the result of the
		// cast is used without a check.
		UITeammateItemData kData = base.Data as UITeammateItemData;
		m_kTeammateName.text = kData.teammate.strName;
        m_kTeammateJunjie.text = StringHelper.SafeStringFormat(ConstString.UI_CupCountry_JunJieLevel, new object[] { Singleton<SYSCupCountrySystem>.Instance().getJunjie(kData.teammate.zhangong) });
		m_kTeammateBingli.text = string.Empty + kData.teammate.bingli;
		// The same equipQixie value indexes the icon path array and the CSV name lookup, so it
		// must be a valid index into CUP_COUNTRY_QIXIEICON.
		m_kTeammateEquipIcon.mainTexture = Resources.Load(ResourcePaths.TexturePath.CUP_COUNTRY_QIXIEICON[kData.teammate.equipQixie]) as Texture2D;
        string strName = string.Empty;
        CSVCupCountryQixie.Instance().GetName(kData.teammate.equipQixie, out strName);
        m_kTeammateEquipStr.text = strName;
	}
	
	#endregion
}
