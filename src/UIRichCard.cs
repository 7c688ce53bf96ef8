/*
 * Plays a three-stage score reveal for a card activity. Awake reads the activity's luck number,
 * level and combat ratio, counts the level's warriors by quality and prices them. Start then runs
 * the stages as chained coroutines: first it counts up each quality's card count, its value and
 * the total; next it scales the total by the ratio; and, when the luck number is above 1, it
 * multiplies the total by that number after the player spins a pad. Each stage reads the running
 * total back from the total label and animates it through the shared counter state in the showNum
 * region. Exit works only after the last stage has reported completion to the server.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;
public class UIRichCard : MonoBehaviour
{
    private enum Step
    {
        None = 0,
        Start,
        First,
        Second,
        Third,
        End,
        Count,
    }
    private enum Quality
    {
        Gold = 0,
        Silver,
        Black,
        White,
        Count
    }
    public GameObject m_kRoot;
    /// <summary>
    /// Card objects and their labels are indexed by Quality, so slot 0 is Gold and slot 3 is White,
    /// and each array needs Quality.Count entries.
    /// </summary>
    public GameObject[] m_kCards = new GameObject[(int)Quality.Count];
    public UILabel[] m_kCardPrice = new UILabel[(int)Quality.Count];
    public UILabel[] m_kCardResult = new UILabel[(int)Quality.Count];
    public UILabel[] m_kCardCount = new UILabel[(int)Quality.Count];
    public GameObject m_kPanelResult;
    public GameObject m_kPanelPad;
    public GameObject m_kPanelHead;
    public GameObject m_kParticle1;
    public GameObject m_kParticle2;
    public GameObject m_kPadIn;
    public GameObject m_kPadOut;
    public UILabel m_kResultTotal;
    public UILabel m_kZhanLevel;
    /// <summary>
    /// Pad animation clips grouped by luck number, from which GetLuckPadClip picks one.
    /// </summary>
    public AnimationClip[] m_kLuckNumTwoClips = new AnimationClip[3];
    public AnimationClip[] m_kLuckNumThreeClips = new AnimationClip[1];
    public AnimationClip[] m_kLuckNumFourClips = new AnimationClip[1];
    public AnimationClip[] m_kLuckNumTenClips = new AnimationClip[1];
    private string m_sPadAnimation;
    public GameObject m_kBtnExit;
    public GameObject m_kBtnLuckPad;
    public GameObject m_kBtnHidePad;
    /// <summary>
    /// Seconds the pad stays up after its spin animation stops before Update hides it by itself.
    /// </summary>
    private const float m_fAutoHidePadTime = 3.0f;
    private float m_fZhanRatio;
    private Step m_eStep = Step.None;
    private bool m_bLuckUsed = false;
    private int m_nLuckNum = -1;
    private int m_nLevel = -1;
    /// <summary>
    /// Default price per card quality in Quality order; Awake replaces these with nParam2 to
    /// nParam5 of the activity row when that row exists.
    /// </summary>
    private int[] m_nCardPrice = { 60000, 30000, 8500, 1500 };
    private int[] m_nCardCount = new int[(int)Quality.Count];
    /// <summary>
    /// Price times count per quality, filled in by Init.
    /// </summary>
    private int[] m_nCardResult = new int[(int)Quality.Count];
    private Vector3[] m_vInitPos = new Vector3[(int)Quality.Count];
    private float m_fPadSpinOverTime = 0.0f;
    private int m_nActivityID;
    /// <summary>
    /// Counter state read by _showResult. ShowResult overwrites it before each run, so only one
    /// count-up can run at a time, and callers wait on m_bShowingNum before they start the next
    /// one.
    /// </summary>
    private int m_nStartShowNum;
    private int m_nEndShowNum;
    private UILabel m_kLabel;
    private bool m_bShowingNum;
    private float m_fNumUpdateTime = 0.05f;
    private int m_nSpeed = 1;
    void Awake()
    {
        m_nActivityID = Singleton<SYSActivitySystem>.Instance().GetActivityIDByType(EActivityType.EAT_RichCard);
        SYSAcivityRichCard data = (SYSAcivityRichCard)Singleton<SYSActivitySystem>.Instance().GetAcivity(m_nActivityID);
        CSVActivity.Item item = CSVActivity.Instance().GetItem(m_nActivityID);
        if (item != null)
        {
            m_nCardPrice[(int)Quality.Gold] = item.nParam2;
            m_nCardPrice[(int)Quality.Silver] = item.nParam3;
            m_nCardPrice[(int)Quality.Black] = item.nParam4;
            m_nCardPrice[(int)Quality.White] = item.nParam5;
        }
        m_nLuckNum = data.GetLuckNum();
        m_nLevel = data.GetLevel();
        m_fZhanRatio = data.GetZhanRatio();
        AnimationClip padClip = GetLuckPadClip(m_nLuckNum);
        m_sPadAnimation = padClip.name;
        // AddCard has to run before Init, because Init multiplies the counts that AddCard fills in
        // by the prices.
        AddCard();
        Init();
        AddTitle();
        UIEventListener.Get(m_kBtnLuckPad).onClick += OnSpin;
        UIEventListener.Get(m_kBtnHidePad).onClick += OnPadClick;
        UIEventListener.Get(m_kBtnExit).onClick += OnExit;
    }
    void OnSpin(GameObject go)
    {
        // The pad can be spun only once, and this flag also lets Update start its auto-hide timer.
        if (m_bLuckUsed)
        {
            return;
        }
        m_bLuckUsed = true;
        if (m_sPadAnimation != null)
        {
            m_kPadOut.animation.Play(m_sPadAnimation);
        }
        m_kPadIn.animation.Play();
        m_kParticle1.SetActive(true);
        m_kParticle2.SetActive(true);
        m_kBtnHidePad.SetActive(true);
    }
    void OnPadClick(GameObject go)
    {
        // Ignores clicks while the outer pad animation is still playing. Hiding the panel here
        // also stops Update's timer, so the third-stage coroutine starts only once.
        if (m_kPadOut.animation.isPlaying)
        {
            return;
        }
        m_kPanelPad.SetActive(false);
        StartCoroutine("_showStepThirdResult");
    }
    /// <summary>
    /// Picks a random clip from the array that matches luck number 2, 3, 4 or 10; any other number
    /// falls back to the first clip of the two-array.
    /// </summary>
    AnimationClip GetLuckPadClip(int num)
    {
        int nIndex = 0;
        switch (num)
        {
            case 2:
                nIndex = Random.Range(0, m_kLuckNumTwoClips.Length - 1);
                return m_kLuckNumTwoClips[nIndex];
            case 3:
                nIndex = Random.Range(0, m_kLuckNumThreeClips.Length - 1);
                return m_kLuckNumThreeClips[nIndex];
            case 4:
                nIndex = Random.Range(0, m_kLuckNumFourClips.Length - 1);
                return m_kLuckNumFourClips[nIndex];
            case 10:
                nIndex = Random.Range(0, m_kLuckNumTenClips.Length - 1);
                return m_kLuckNumTenClips[nIndex];
            default:
                return m_kLuckNumTwoClips[0];
        }
    }
    /// <summary>
    /// Tallies the quality of the five warriors configured for the current level.
    /// </summary>
    void AddCard()
    {
        CSVLevel.Item item = CSVLevel.Instance().GetItem(m_nLevel);
        AddCount(item.nWarrior0);
        AddCount(item.nWarrior1);
        AddCount(item.nWarrior2);
        AddCount(item.nWarrior3);
        AddCount(item.nWarrior4);
    }
    /// <summary>
    /// Maps warrior quality 1 to 4 onto White, Black, Silver and Gold. Unknown warrior IDs and
    /// other quality values are not counted.
    /// </summary>
    void AddCount(int nWarrior)
    {
        CSVLevelWarriors.Item item1 = CSVLevelWarriors.Instance().GetItem(nWarrior);
        if (item1 != null)
        {
            switch (item1.nQuality)
            {
                case 1:
                    m_nCardCount[(int)Quality.White]++;
                    break;
                case 2:
                    m_nCardCount[(int)Quality.Black]++;
                    break;
                case 3:
                    m_nCardCount[(int)Quality.Silver]++;
                    break;
                case 4:
                    m_nCardCount[(int)Quality.Gold]++;
                    break;
            }
        }
    }
    void Start()
    {
        m_eStep = Step.Start;
        EnterFirstStep();
    }
    void Update()
    {
        // Counts time only while the pad is shown, has been spun and its outer animation has
        // stopped. After 3 seconds it hides the pad and starts the third stage, and the inactive
        // panel then keeps this branch from running again.
        if (m_kPanelPad.activeSelf && m_bLuckUsed && !m_kPadOut.animation.isPlaying)
        {
            m_fPadSpinOverTime += Time.deltaTime;
            if (m_fPadSpinOverTime > m_fAutoHidePadTime)
            {
                m_kPanelPad.SetActive(false);
                StartCoroutine("_showStepThirdResult");
            }
        }
    }
    void Init()
    {
        m_kResultTotal.text = 0.ToString();
        m_kZhanLevel.text = UTF8String.ActivitySFSZhanliAdd(SYSInfoSystem.Instance().GetZhanliLevel(), m_fZhanRatio);
        m_kZhanLevel.gameObject.SetActive(false);
        m_kBtnExit.gameObject.SetActive(false);
        m_kPanelPad.SetActive(false);
        int nIndex = 0;
        for (int i = 0; i < (int)Quality.Count; ++i)
        {
            // Positions are recorded before any card moves. Since nIndex never exceeds i, every
            // position read below has already been stored.
            m_vInitPos[i] = m_kCards[i].transform.localPosition;
            if (m_kCards[i].activeSelf)
            {
                m_kCards[i].SetActive(false);
            }
            m_kCardPrice[i].text = m_nCardPrice[i].ToString();
            m_nCardResult[i] = m_nCardPrice[i] * m_nCardCount[i];
            m_kCardResult[i].text = 0.ToString();
            // Only qualities with a nonzero result are shown, and they are packed into the leading
            // slots. For example, if only Silver and White have cards, Silver takes Gold's
            // original position and White takes Silver's.
            if (m_nCardResult[i] != 0)
            {
                m_kCards[i].transform.localPosition = m_vInitPos[nIndex];
                m_kCards[i].SetActive(true);
                ++nIndex;
            }
            m_kCardCount[i].text = 0.ToString();
        }
    }
    void EnterFirstStep()
    {
        m_eStep = Step.First;
        StartCoroutine("_showStepFirstResult");
    }
    void EnterSecondStep()
    {
        m_eStep = Step.Second;
        if (!m_kZhanLevel.gameObject.activeSelf)
        {
            m_kZhanLevel.gameObject.SetActive(true);
        }
        StartCoroutine("_showStepSecondResult");
    }
    void EnterThirdStep()
    {
        m_eStep = Step.Third;
        // Shows the pad and hides its close button until a spin happens.
        m_kPanelPad.SetActive(true);
        if (m_kBtnHidePad.activeSelf)
        {
            m_kBtnHidePad.SetActive(false);
        }
    }
    void OnDestroy()
    {
        MessageHelper.Broadcast(MessageName.MN_BattleActivityFinish);
    }
    float GetZhanImpact()
    {
        return m_fZhanRatio;
    }
    int GetLuckImpact()
    {
        return m_nLuckNum;
    }
    #region showNum

    /// <summary>
    /// Starts a count-up on kLabel. nSpeed is roughly the number of steps, not a rate.
    /// </summary>
    void ShowResult(int nStartNum, int nEndNum, UILabel kLabel, int nSpeed = 7)
    {
        InitShowResult(nStartNum, nEndNum, nSpeed, kLabel);
        StartCoroutine("_showResult");
    }
    void InitShowResult(int nStartNum, int nEndNum, int nSpeed, UILabel kLabel)
    {
        m_nStartShowNum = nStartNum;
        m_nEndShowNum = nEndNum;
        m_kLabel = kLabel;
        m_nSpeed = nSpeed;
    }
    IEnumerator _showResult()
    {
        int nSpeed = 1;
        int nTotalTimes = 1;
        int nCurDifference = 0;
        int nTotalDifference = m_nEndShowNum - m_nStartShowNum;
        // A null label, equal start and end, or zero speed means no run, and m_bShowingNum stays
        // false so waiting callers continue at once.
        if (m_kLabel == null || 0 == nTotalDifference || 0 == m_nSpeed)
        {
            yield break;
        }
        // This is set before the first yield, so it is already true when StartCoroutine returns
        // and the caller's wait loop sees it.
        m_bShowingNum = true;
        // The step size is the difference divided by m_nSpeed, or 1 when the difference is
        // smaller. Counting 0 to 100 with speed 7 moves by 14 through 14, 28 and so on to 98, then
        // clamps to 100, eight updates in all. A negative difference, as from a ratio below 1,
        // uses step 1, which the clamp turns into a single jump to the end value.
        if (nTotalDifference < m_nSpeed)
        {
            nSpeed = 1;
        }
        else
        {
            nSpeed = nTotalDifference / m_nSpeed;
        }
        do
        {
            if (0 == m_nSpeed)
            {
                break;
            }
            nCurDifference = nTotalTimes * nSpeed;
            if (nCurDifference > nTotalDifference)
            {
                nCurDifference = nTotalDifference;
            }
            m_kLabel.text = (nCurDifference + m_nStartShowNum).ToString();
            nTotalTimes++;
            yield return new WaitForSeconds(m_fNumUpdateTime);
        } while (nCurDifference < nTotalDifference);
        // A short pause after the final value before callers move on.
        yield return new WaitForSeconds(0.3f);
        m_bShowingNum = false;
    }
    #endregion
    #region UI process
    /// <summary>
    /// Waits for the header animation. Then, for each quality in turn, it counts up the card count
    /// and then the value, and finally the total of all values.
    /// </summary>
    IEnumerator _showStepFirstResult()
    {
        while (m_kPanelHead.animation.isPlaying)
        {
            yield return null;
        }
        int nTotal = 0;
        for (int i = 0; i < (int)Quality.Count; ++i)
        {
            int nResult = m_nCardResult[i];
            nTotal += nResult;
            ShowResult(0, m_nCardCount[i], m_kCardCount[i]);
            while (m_bShowingNum)
            {
                yield return null;
            }
            ShowResult(0, nResult, m_kCardResult[i]);
            while (m_bShowingNum)
            {
                yield return null;
            }
        }
        ShowResult(0, nTotal, m_kResultTotal);
        while (m_bShowingNum)
        {
            yield return null;
        }
        EnterSecondStep();
    }
    IEnumerator _showStepSecondResult()
    {
        while (m_kPadOut.animation.isPlaying)
        {
            yield return null;
        }
        // After the pad animation and a short pause, reads the total back from its label. If the
        // text does not parse, the stage stops here and neither the next stage nor the exit button
        // follows.
        yield return new WaitForSeconds(0.7f);
        int nOldTotal = 0;
        if (!int.TryParse(m_kResultTotal.text, out nOldTotal))
        {
            yield break;
        }
        // Scales by the combat ratio and truncates toward zero, so 10000 with ratio 1.15 becomes
        // 11500.
        int nNewTotal = (int)(nOldTotal * GetZhanImpact());
        ShowResult(nOldTotal, nNewTotal, m_kResultTotal, 13);
        while (m_bShowingNum)
        {
            yield return null;
        }
        // A luck number of 1 or less skips the pad stage and finishes here.
        if (m_nLuckNum > 1)
        {
            EnterThirdStep();
        }
        else
        {
            ActivtiyFinished();
            m_kBtnExit.SetActive(true);
        }
    }
    IEnumerator _showStepThirdResult()
    {
        int nOldTotal = 0;
        if (!int.TryParse(m_kResultTotal.text, out nOldTotal))
        {
            yield break;
        }
        // Appends the luck bonus line under the combat line.
        m_kZhanLevel.text += "\r\n";
        m_kZhanLevel.text += UTF8String.ActivitySFSTianjiangAdd(m_nLuckNum);
        // Multiplies by the luck number, so 11500 with luck 2 becomes 23000.
        int nNewTotal = nOldTotal * GetLuckImpact();
        yield return new WaitForSeconds(1.0f);
        ShowResult(nOldTotal, nNewTotal, m_kResultTotal, 13);
        while (m_bShowingNum)
        {
            yield return null;
        }
        yield return new WaitForSeconds(0.5f);
        ActivtiyFinished();
        m_kBtnExit.SetActive(true);
    }
    #endregion
    #region add title
    /// <summary>
    /// Adds the shared title bar under m_kRoot with its get-card control hidden, and places it near
    /// the top.
    /// </summary>
    void AddTitle()
    {
        GameObject goTitle = UIManager.GetTitleUI();
        UITitle kTitle = UIManager.AddChild(m_kRoot, goTitle).GetComponent<UITitle>();
        if (kTitle != null)
        {
            kTitle.SetGetCardActive(false);
        }
        goTitle.transform.localPosition = new Vector3(0f, 285.2761f, -1f);
    }
    void OnTitleReturn()
    {
        Exit();
    }
    #endregion
    void OnExit(GameObject go)
    {
        Exit();
    }
    void Exit()
    {
        // Ignores exit until ActivtiyFinished has set Step.End, so the screen cannot be closed in
        // the middle of the reveal.
        if (m_eStep != Step.End)
        {
            return;
        }
        MessageHelper.Broadcast(MessageName.MN_BattleActivityFinish);
        Singleton<UIManager>.Instance().CloseUI(FULLSCREENUI.UI_RichCard);
    }
    /// <summary>
    /// Marks the reveal as finished and sends the server an activity event that carries the
    /// activity ID and the value 3.
    /// </summary>
    void ActivtiyFinished()
    {
        m_eStep = Step.End;
        sanguoprotocol.GameEvent kEvent = new sanguoprotocol.GameEvent();
        kEvent.intparam = new List<int>();
        kEvent.intparam.Add(m_nActivityID);
        kEvent.intparam.Add(3);
        Game.Instance().GetNetMsgSender().Send(kEvent, ProtocolType.CS_ACTIVITY_EVENT);
    }
}
