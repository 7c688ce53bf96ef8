/*
 * Keeps one head-top HP bar per warrior, keyed by the warrior's global index, and routes show,
 * hide, skill-flag and effect requests to the matching UIHPBarItem. On Awake it clones the
 * template item once for each red warrior and then each blue warrior. It then computes a screen
 * scale that shrinks the panel and enlarges each bar by the same factor. Warriors added later get
 * their bar through AddWarrior, which reuses that stored scale. Single-bar calls look up the
 * dictionary; the All calls walk every entry.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// UI头顶血条 管理器
/// 主要管理 HP 绘制 显示 隐藏
/// 大致方法同UINumbers
/// </summary>
public class UIHPBarMgr : MonoBehaviour
{
    public GameObject m_kItem;
    public GameObject m_kPanel;
    //控制回合时间到 关卡时间到时，死亡或者没死亡的 头顶血条让其隐藏
    Dictionary<int, UIHPBarItem> m_kUIItems = new Dictionary<int, UIHPBarItem>();
    /// <summary>
    /// Set by setPanelScale; it stays 1 until Awake has run that method.
    /// </summary>
    float m_fScale = 1.0f;

    private void Awake()
    {
        // Cloning must come first, because setPanelScale rescales only the bars already in
        // m_kUIItems.
        cloneItems();
        setPanelScale();
    }

    private void setPanelScale()
    {
        float screenW = Screen.width;
        float screenH = Screen.height;
        // Takes the smaller of the two ratios. Example: a 1920x1080 screen gives 2 and 1.6875, so
        // m_fScale is 1.6875, the panel gets about 0.593, and each bar gets 1.6875.
        if (screenW / 960.0f < screenH / 640.0f)
        {
            m_fScale = screenW / 960.0f;
        }
        else
        {
            m_fScale = screenH / 640.0f;
        }
        m_kPanel.transform.localScale = new Vector3(1.0f / m_fScale, 1.0f / m_fScale, 1.0f);
        foreach (UIHPBarItem kTmp in m_kUIItems.Values)
        {
            // Replaces the template scale that cloneItems copied onto each bar with the uniform
            // m_fScale.
            kTmp.gameObject.transform.localScale = new Vector3(m_fScale, m_fScale, 1.0f);
        }
    }

    private void cloneItems()
    {
        int nCount = 0;
        foreach (Warrior kWarrior in Game.Instance().GetBattlefield().GetWarriors().GetMilitary(ESide.SIDE_Red).m_Warriors.Values)
        {
            // Each clone is parented next to the template, under the template's parent.
            GameObject kGameObject = NGUITools.AddChild(m_kItem.transform.parent.gameObject, m_kItem);
            kGameObject.transform.localScale = m_kItem.transform.localScale;
            UIHPBarItem item = kGameObject.GetComponent<UIHPBarItem>();
            item.SetGlobalIndex(kWarrior.GetGlobalIndex());
            m_kUIItems.Add(kWarrior.GetGlobalIndex(), item);
            kGameObject.SetActive(true);
            ++nCount;
        }
        foreach (Warrior kWarrior in Game.Instance().GetBattlefield().GetWarriors().GetMilitary(ESide.SIDE_Blue).m_Warriors.Values)
        {
            GameObject kGameObject = NGUITools.AddChild(m_kItem.transform.parent.gameObject, m_kItem);
            kGameObject.transform.localScale = m_kItem.transform.localScale;
            UIHPBarItem item = kGameObject.GetComponent<UIHPBarItem>();
            item.SetGlobalIndex(kWarrior.GetGlobalIndex());
            m_kUIItems.Add(kWarrior.GetGlobalIndex(), item);
            kGameObject.SetActive(true);
            ++nCount;
        }
        // The template itself stays inactive, so only clones are visible, and every clone must be
        // activated explicitly.
        m_kItem.SetActive(false); //隐藏自身
    }

    /// <summary>
    /// 隐藏当前所有
    /// </summary>
    public void HideAll()
    {
        foreach (UIHPBarItem kItem in m_kUIItems.Values)
        {
            kItem.LogicHide();
        }
    }

    public void OnDestroy()
    {
        foreach (UIHPBarItem kTmp in m_kUIItems.Values)
        {
            // Destroys every bar first, then the manager's own object.
            GameObject.Destroy(kTmp.gameObject);
        }
        GameObject.Destroy(this.gameObject);
    }
    /// <summary>
    /// 媒介接口 见UIBattle
    /// </summary>
    public void Show(int nGID, bool bShow)
    {
        // Unknown indices are ignored silently, whereas ShowSkillTagetFlag logs them.
        if (m_kUIItems.ContainsKey(nGID))
        {
            if (bShow)
            {
                m_kUIItems[nGID].LogicShow();
            }
            else
            {
                m_kUIItems[nGID].LogicHide();
            }
        }
    }
    /// <summary>
    /// 显示所有 控制回合结束后 显示所有未死亡武将的 血条
    /// </summary>
    public void ShowAll()
    {
        foreach (UIHPBarItem kItem in m_kUIItems.Values)
        {
            kItem.LogicShow();
        }
    }
    /// <summary>
    /// 血条显示不在使用
    /// </summary>
    public void SetNotInUse(int nIndex)
    {
        if (m_kUIItems.ContainsKey(nIndex))
        {
            m_kUIItems[nIndex].SetInUse(false);
        }
    }
    /// <summary>
    /// 大招释放时 清除所有 技能标志
    /// </summary>
    public void ClearSkillTargetFlag()
    {
        foreach (UIHPBarItem kItem in m_kUIItems.Values)
        {
            // Turns the flag off on every bar, passing RED as the colour argument.
            kItem.ShowSkillTargetFlag(false, UIHPBarItem.COLOR.RED);
        }
    }
    /// <summary>
    /// 大招标志
    /// </summary>
    public void ShowSkillTagetFlag(ESide side, int nIndex, bool bShow, UIHPBarItem.COLOR eClr)
    {
        if (m_kUIItems.ContainsKey(nIndex))
        {
            m_kUIItems[nIndex].ShowSkillTargetFlag(bShow, eClr);
        }
        else
        {
            // A missing index is logged as an error rather than ignored.
            Debug.LogError("UIHPBarMgr lost key:" + nIndex);
        }
    }
    public void ShowAllSkillTargetFlags(bool bShow, UIHPBarItem.COLOR eClr)
    {
        foreach (UIHPBarItem kItem in m_kUIItems.Values)
        {
            kItem.ShowSkillTargetFlag(bShow, eClr);
        }
    }

	public void AddWarrior(int gid) {
		GameObject kGameObject = NGUITools.AddChild(m_kItem.transform.parent.gameObject, m_kItem);
        // Uses the stored m_fScale directly, because setPanelScale has already run and will not
        // visit this bar.
        kGameObject.transform.localScale = new Vector3(m_fScale, m_fScale, 1.0f);
        UIHPBarItem item = kGameObject.GetComponent<UIHPBarItem>();
        item.SetGlobalIndex(gid);
        m_kUIItems.Add(gid, item);
		// Activated explicitly, since the template it is cloned from was hidden in cloneItems.
		kGameObject.SetActive(true);
	}

	public void PlayFx(int gid, string fx) {
		UIHPBarItem item = null;
		// A bar that is not found is skipped without a log.
		if (m_kUIItems.TryGetValue(gid, out item)) {
			item.PlaySpecialFx(fx);
		}
	}
}
