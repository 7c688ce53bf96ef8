/*
 * Drives one of the player's draggable troops on the formation screen. Init records the slot and
 * battle type and builds the matrices, and RefreshUI then reads the stored position, unit type and
 * tactic and draws the item. A click or drag makes the item ACTIVE and broadcasts
 * MN_BuZhenObjClick, so any other active item returns to NORMAL. While active, Update snaps the
 * dragged button to a free cell and moves the icon there. LateUpdate clamps the button to the
 * allowed range and returns it to the icon on release. Positions are kept as grid fractions and
 * registered by cell with SYSBattleSystem.
 */
using UnityEngine;
using System.Collections.Generic;
using sanguoprotocol;

public class UIBuzhenWarriorItem : MonoBehaviour {

    /// <summary>
    /// NORMAL ignores drags. ACTIVE runs checkMove every frame and reacts to tactic selection.
    /// </summary>
    public enum State
    {
        NORMAL = 0,
        ACTIVE = 1,
    }

    // instance data
    public State m_eState = State.NORMAL;

    public GameObject m_kDragBtnObj = null;     //拖拽的按钮
    public GameObject m_kIconBlockObj = null;   //实际显示的图标
    public UITexture m_kTexArrorw = null;      //指挥楼
    public UITexture m_kMilitypeTex;
    public UISprite m_kBaseSprite;
    public UILabel m_kName;
    public GameObject m_kMoveArrow;
    
    /// <summary>
    /// Current position as grid fractions (cell divided by the column or row count), always taken
    /// from a snapped cell center.
    /// </summary>
    private Vector2 m_kPosRelative = Vector2.zero;  
    /// <summary>
    /// RefreshUI and SavePostion overwrite this with the current value, and Reset moves the troop
    /// back to it.
    /// </summary>
    private Vector2 m_kOldPosRelative = Vector2.zero; //进入布阵界面时的位置(用于判断退出时位置是否改变)

    public Matrix4x4 m_kMatCell2UI; //岗位(1X1)坐标到UI坐标转换矩阵
    public Matrix4x4 m_kMatUI2Cell; //UI坐标到岗位(1X1)坐标转换矩阵

    public UIBuzhenMain m_kBuzhenMain;
    public UIBuzhenMain.UIMyWarriors m_kParentScript;

    public GameObject m_kBattlePanel;

    private TweenColor m_kTwColor;
    /// <summary>
    /// Bounds in cells. restrictDragBtnMove clamps centers to min+0.5 through max-0.5, so the
    /// defaults allow x 0.5 to 10.5 and y 0.5 to 6.5.
    /// </summary>
    public int maxX = 11; //单个单位拖拽的最大范围
    public int maxY = 7;
    public int minX = 0;
    public int minY = 0;
    private int m_nIndexOfTroop;
    private int m_nZhanfa;
    private int m_nMiliType;
    private bool m_bChange;
    private EBattleType m_eBattleType;
    private int m_nGroupIndex;

	void Start ()
    {
        initEvnet();
        // Added here and removed in OnDestroy. Every instance hears every broadcast and filters by
        // its own state or index.
        MessageHelper.AddListener<int,int>(MessageName.MN_BuZhenObjClick, OnMSGBuZhenObjClick);
        MessageHelper.AddListener<int>(MessageName.MN_ZhanfaSelect, OnMSGZhanfaSelect);
        MessageHelper.AddListener<int, string>(MessageName.MN_SelectWarItem, OnMSGWarItemSelect);
        // The color tween comes from the unit texture and is driven by ScaleChange.
        m_kTwColor = m_kMilitypeTex.GetComponent<TweenColor>();
        m_bChange = false;
	}

    void OnDestroy()
    { 
         MessageHelper.RemoveListener<int,int>(MessageName.MN_BuZhenObjClick, OnMSGBuZhenObjClick);
        MessageHelper.RemoveListener<int>(MessageName.MN_ZhanfaSelect, OnMSGZhanfaSelect);
        MessageHelper.RemoveListener<int, string>(MessageName.MN_SelectWarItem, OnMSGWarItemSelect);
        m_kParentScript = null;
    }

    void initEvnet()
    {
        UIEventListener.Get(m_kDragBtnObj).onClick += OnDragBtnClick;
    }
	
	void Update ()
    {
        if (m_eState == State.ACTIVE)
        {
            checkMove();
            // Repeated every active frame, so the floor stays transparent while this item is
            // selected.
            m_kBuzhenMain.SetFloorType((int)UIBuzhenMain.FloorType.TransparentFloor, gameObject);
        }
    }

    void LateUpdate()
    {
        if (m_eState == State.ACTIVE)
        {
            //碰撞检测工作转移到LateUpdate中。
            restrictDragBtnMove();
            // Runs after the clamp on the same frame. Once the press ends, the button jumps to the
            // icon, which only sits on an accepted cell.
            moveDragBtn2Icon();
        }

        // In either state, z is derived from local y every frame: y 200 gives 200/1000 - 1 = -0.8.
        m_kIconBlockObj.transform.localPosition = new Vector3(m_kIconBlockObj.transform.localPosition.x, m_kIconBlockObj.transform.localPosition.y,
             m_kIconBlockObj.transform.localPosition.y / 1000.0f - 1.0f);

    }

    // init after called by UIBuzhenMian.UIMyWarriors
    public void Init(int nIndex, EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {
        // The remembered position is seeded from stored data here, from WarriorDesc for battle
        // troops or from the player's troop list otherwise. RefreshUI later replaces it with the
        // snapped position.
        m_nIndexOfTroop = nIndex;
        m_eBattleType = eBattleType;
        m_nGroupIndex = nGroupIndex;

        if (SYSBuduiSystem.IsBattleTroop(eBattleType))
        {
            WarriorDesc warriorDesc = SYSBuduiSystem.GetTroopWarrior(m_nIndexOfTroop, eBattleType, nGroupIndex);
            if (warriorDesc != null)
            {
                m_kOldPosRelative = SYSBuduiSystem.BattlePos2RelativePos(new Vector2(warriorDesc.fStartPosX, warriorDesc.fStartPosY));
            }
        }
        else
        {
            SCDataTroops.OneTroop curWarrior = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[m_nIndexOfTroop];
            m_kOldPosRelative.x = curWarrior.fx; 
            m_kOldPosRelative.y = curWarrior.fy; 
        }

        // Must run before RefreshUI, which converts positions through these matrices.
        calcTrans();
    }

   

    // 刷新UI显示
    public void RefreshUI(EBattleType eBattleType = EBattleType.EBT_None, int nGroupIndex = 0)
    {
        // An empty slot hides the item and registers the origin as its cell.
        if (!SYSBuduiSystem.HasValidWarriorInPosition(m_nIndexOfTroop, eBattleType, nGroupIndex))
        {
            gameObject.SetActive(false);
            Singleton<SYSBattleSystem>.Instance().SetTroopsPos(m_nIndexOfTroop, Vector3.zero);
            return;
        }
        else
        {
            if (SYSBuduiSystem.IsBattleTroop(eBattleType))
            {
                // Battle troops read the unit type and tactic from battle troop data. Other troops
                // take the unit type from the training system's current advanced tech for the
                // troop's guid, and the tactic from the saved troop.
                m_nMiliType = SYSBuduiSystem.GetTroopWarriorMili(m_nIndexOfTroop, eBattleType, nGroupIndex);
                m_nZhanfa = SYSBuduiSystem.GetTroopWarriorZhanfa(m_nIndexOfTroop, eBattleType, nGroupIndex);
            }
            else
            {

                int nId = SYSBuduiSystem.GetTroopGuid(m_nIndexOfTroop);
                m_nMiliType = Singleton<SysTrainingWarrior>.Instance().GetCurTrainingAdvTechId(nId);

                SCDataTroops.OneTroop curWarrior = PlayerData.Instance().GetDataObject<SCDataTroops>(DataTypeIndex.DTI_Troops).troops[m_nIndexOfTroop];
                m_nZhanfa = curWarrior.zhanfa;

            }

            gameObject.SetActive(true);

            // setPosition snaps and registers the cell, so copying m_kPosRelative next makes
            // IsMoved false right after a refresh.
            setPosition();

            m_kOldPosRelative = m_kPosRelative;

            // Textures are set after the tactic is known, because setMilitypeSprite appends the
            // tactic's pose name.
            setMilitypeSprite();
            setZhanfaArrow(m_nZhanfa);
            setName();
            setBaseSprite();
        }
    }

    void setName()
    {
        m_kName.text = SYSBuduiSystem.GetTroopName_UTF_8(m_nIndexOfTroop,m_eBattleType,m_nGroupIndex);
    }

    // 获取岗位序号
    public Vector2 GetRelativePos()
    {
        return m_kPosRelative;
    }

    void setBtnText(GameObject kBtn, string strText)
    {
        UILabel labe = kBtn.GetComponentInChildren<UILabel>();
        if (labe != null)
        {
            labe.text = strText;
        }
    }

    void setMilitypeSprite()
    {
        string strTexName = string.Empty;
        CSVSoldireTech.Item soldierItem = CSVSoldireTech.Instance().GetItem(m_nMiliType);
        if (soldierItem == null)
        {
            return;
        }

        // The name is the base, then the tech level plus "Tex" for non-advanced types, then the
        // tactic pose. E.g. base "A", level 3 and pose "B" give "A3TexB". The pose is added only
        // if the current tactic is in the soldier's tactic list.
        strTexName = soldierItem.strTexName;
        if (soldierItem.bIsAdvType == 0)
        {
            int level = (int)PlayerData.Instance().GetDataObject<SCDataSoldiresTech>(DataTypeIndex.DTI_Tech).soldires[soldierItem.nType].level;
            strTexName += level + "Tex";
        }       

        List<int> lstBBKeys = Singleton<SysTrainingWarrior>.Instance().GetSoldierZhanfa(soldierItem.id);
        string middleName = string.Empty;
        for (int index = 0; index < lstBBKeys.Count; index++)
        {
            if (lstBBKeys[index] == m_nZhanfa)
            {
                CSVZhanfa.Item zhanfaItem = CSVZhanfa.Instance().GetItem(m_nZhanfa);
                if (zhanfaItem != null)
                {
                    middleName = zhanfaItem.strPoseParam;
                }
            }
        }

        strTexName += middleName;

        RenderUtility.LoadUITexture(m_kMilitypeTex,strTexName,RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        // The scale is chosen from the pixel-perfect size: above 256 shows at 300, anything else
        // at 150.
        m_kMilitypeTex.MakePixelPerfect();
        if (m_kMilitypeTex.transform.localScale.x > 256.0f)
        {
            m_kMilitypeTex.transform.localScale = new Vector3(300.0f,300.0f,300.0f);
        }
        else
        {
            m_kMilitypeTex.transform.localScale = new Vector3(150.0f, 150.0f, 150.0f);
        }

         
    }

    void setBaseSprite()
    {
        int nBase = SYSBuduiSystem.GetChiefCardQuality(m_nIndexOfTroop, m_eBattleType, m_nGroupIndex);
        string baseSpriteName = "di" + nBase.ToString();
        m_kBaseSprite.spriteName = baseSpriteName;
    }

    void ScaleChange(bool flag)
    {
        // Stops and rewinds the tween. Only true restarts it.
        m_kTwColor.Reset();
        m_kTwColor.enabled = false;
        if (flag)
        {
            m_kTwColor.enabled = true;
            m_kTwColor.Play(true);
            m_bChange = false;
        }
    }

    void setActive()
    {
        m_eState = State.ACTIVE;
        showMoveArrow(true);
    }

    void setNormal()
    {
        m_eState = State.NORMAL;
        showMoveArrow(false);
        ScaleChange(false);
    }

    Vector2 calcRelativePos(Vector2 kPosCell )
    {
        Vector2 ret = Vector2.zero;
        // Converts a cell to a grid fraction, e.g. cell x 5.5 with 11 columns gives 0.5.
        ret.x = kPosCell.x / UIBuzhenMain.ms_nCellCol;
        ret.y = kPosCell.y / UIBuzhenMain.ms_nCellRow;

        return ret;
    }

    void checkMove()
    {
        // Maps the dragged button into cell space and snaps it. A cell outside the strict bounds
        // or held by another troop is skipped, leaving the icon and position on the last accepted
        // cell.
        Vector3 posUI = m_kDragBtnObj.transform.localPosition;   
        Vector3 posCell = m_kMatUI2Cell.MultiplyPoint(posUI);   
        clapToCellCenter(ref posCell);  
        Vector2 vRelativePos = calcRelativePos((Vector2)posCell);
        if (!checkVisible(posCell))
        {  
            return;
        }
        bool exitElement = Singleton<SYSBattleSystem>.Instance().IsHaveTroopsPos(posCell);
        if (exitElement)
        {  
            return;
        }
        m_kPosRelative = vRelativePos;
        Vector3 posUIFinal = m_kMatCell2UI.MultiplyPoint(posCell);
        // LateUpdate recomputes this z later in the same frame.
        posUIFinal.z = m_kIconBlockObj.transform.localPosition.y / 1000.0f;  
        m_kIconBlockObj.transform.localPosition = posUIFinal;

        // Registering the new cell lets other items' IsHaveTroopsPos checks see it.
        Singleton<SYSBattleSystem>.Instance().SetTroopsPos(m_nIndexOfTroop, posCell);
    }

    void clapToCellCenter(ref Vector3 kPosCell)
    {
        // Snaps to the middle of a cell, mirrored for negatives: 3.7 gives 3.5 and -0.2 gives
        // -0.5. 0 gives 0.5, since Mathf.Sign(0) is 1.
        kPosCell.x = (Mathf.Floor(Mathf.Abs(kPosCell.x)) + 0.5f)* Mathf.Sign(kPosCell.x); 
        kPosCell.y = (Mathf.Floor(Mathf.Abs(kPosCell.y)) + 0.5f) * Mathf.Sign(kPosCell.y);
    }

    void showMoveArrow(bool bShow)
    {
        m_kMoveArrow.SetActive(bShow);
    }

    private void moveDragBtn2Icon()
    {
        bool bMove = false;
        // The button follows the icon back only when no touch is held, or, without touch, no left
        // mouse button. This keeps it under the finger during a drag.
        if (SanguoDef.canTouch() == true)
        {
            if (Input.touchCount == 0)
            {
                bMove = true;
            }
        }
        else
        {
            if (Input.GetMouseButton(0) == false)
            {
                bMove = true;
            }
        }
        if (bMove)
        {
            m_kDragBtnObj.transform.localPosition = m_kIconBlockObj.transform.localPosition;
        }
    }

    void saveZhanfa(int nIndex)
    {
        int nZhanfa = m_nZhanfa;
        PlayerData.Instance().SaveZhanfa(nIndex, nZhanfa);
    }

    void setZhanfaArrow(int nZhanfa)
    {
        CSVZhanfa.Item zhanfaItem = CSVZhanfa.Instance().GetItem(nZhanfa);
        if (zhanfaItem == null)
        {
            return;
        }
        string arrowTexPatch = zhanfaItem.strArrowName;
        RenderUtility.LoadUITexture(m_kTexArrorw, arrowTexPatch);
          
        // Arrow placement and rotation are chosen by texture path. Any other path uses the
        // identity rotation.
        if (arrowTexPatch == "UI/BuZhen/Arrow_Left")
        {
            m_kTexArrorw.transform.localPosition = new Vector3(147, 82, m_kTexArrorw.transform.localPosition.z);
            m_kTexArrorw.MakePixelPerfect();
            m_kTexArrorw.transform.localRotation = new Quaternion(0, 0, -0.6f, 0.8f);
        }
        else if (arrowTexPatch == "UI/BuZhen/Arrow_Right")
        {
            m_kTexArrorw.transform.localPosition = new Vector3(129, 97, m_kTexArrorw.transform.localPosition.z);
            m_kTexArrorw.MakePixelPerfect();
            m_kTexArrorw.transform.localRotation = new Quaternion(0.0f, 0, 0.30f, -0.9f);
        }
        else
        {
            m_kTexArrorw.transform.localPosition = new Vector3(132, 96, m_kTexArrorw.transform.localPosition.z);
            m_kTexArrorw.MakePixelPerfect();
            m_kTexArrorw.transform.localRotation = Quaternion.identity;
        }
    }

    void setPosition()
    {
        // The stored value is treated as grid fractions. Going to UI and back to a snapped cell
        // makes m_kPosRelative a legal cell center even if the stored value is not one.
        Vector2 posBattle = SYSBuduiSystem.GetTroopPos(m_nIndexOfTroop, m_eBattleType, m_nGroupIndex);

        m_kPosRelative.x = posBattle.x;
        m_kPosRelative.y = posBattle.y;
        Vector3 posUI = TransRalativePosToUI(posBattle.x, posBattle.y, m_kIconBlockObj.transform.localPosition.z);
        posUI.z = m_kIconBlockObj.transform.localPosition.y / 1000.0f;
        m_kIconBlockObj.transform.localPosition = posUI;
        m_kDragBtnObj.transform.localPosition = posUI;

        Vector3 posCell = m_kMatUI2Cell.MultiplyPoint(posUI);
        clapToCellCenter(ref posCell);
        m_kPosRelative = calcRelativePos((Vector2)posCell);     //合法坐标
        Singleton<SYSBattleSystem>.Instance().SetTroopsPos(m_nIndexOfTroop, posCell); 
    }

    /// <summary>
    /// Used by Reset. It follows the same steps as setPosition, but from a given fraction and with
    /// logging.
    /// </summary>
    private void SetPosition(Vector2 pos)
    {
        Vector3 posUI = TransRalativePosToUI(pos.x, pos.y, m_kIconBlockObj.transform.localPosition.z);
        posUI.z = m_kIconBlockObj.transform.localPosition.y / 1000.0f;
        m_kIconBlockObj.transform.localPosition = posUI;
        m_kDragBtnObj.transform.localPosition = posUI;
        Debug.Log("index: " + m_nIndexOfTroop + " pos: " + posUI.ToString());

        Vector3 posCell = m_kMatUI2Cell.MultiplyPoint(posUI);
        clapToCellCenter(ref posCell);
        m_kPosRelative = calcRelativePos((Vector2)posCell);     //合法坐标
        Debug.Log("index: " + m_nIndexOfTroop + "Cell pos: " + posCell.ToString());
        Singleton<SYSBattleSystem>.Instance().SetTroopsPos(m_nIndexOfTroop, posCell);

    }

    Vector3 TransRalativePosToUI(float fx, float fy, float zUI)
    {
        // No snapping here: callers snap after converting back through m_kMatUI2Cell.
        Vector3 posCell = new Vector3(fx * UIBuzhenMain.ms_nCellCol, fy * UIBuzhenMain.ms_nCellRow, 0);
        posCell = m_kMatCell2UI.MultiplyPoint(posCell);
        return posCell;
    }
    
    void calcTrans()
    {
        // Same shear, scale and rotations as the opponent item but with its own offset. The
        // inverse maps button positions back to cells.
        Vector3 vecTransLoacl = new Vector3(-840f, -186.5f, 0);
        Quaternion localRot = Quaternion.AngleAxis(-33.51f, Vector3.forward);
        Quaternion localRot2 = Quaternion.AngleAxis(180.0f, Vector3.right);
        Quaternion localQua = localRot * localRot2;
        Vector3 scale = new Vector3(UIBuzhenMain.ms_fCellWidth, UIBuzhenMain.ms_fCellWidth, 1.0f);
        Matrix4x4 matLocal = Matrix4x4.TRS(vecTransLoacl, localQua, scale);
        Matrix4x4 matDeX = Matrix4x4.identity;
        matDeX.m01 = Mathf.Tan(-0.40142572f);
        m_kMatCell2UI = matLocal * matDeX;
        m_kMatUI2Cell = m_kMatCell2UI.inverse;
    }


    void restrictDragBtnMove()
    {
        Vector3 posUI = m_kDragBtnObj.transform.localPosition;
        // Clamps in cell space, then writes the button back in UI space. With the defaults, cell x
        // 12.3 becomes 10.5 and y -1 becomes 0.5.
        Vector3 posCell = m_kMatUI2Cell.MultiplyPoint(posUI);
        float maxCellX = UIBuzhenMain.ms_nCellCol - 0.5f;
        float maxCellY = UIBuzhenMain.ms_nCellRow - 0.5f;
        posCell.x = Mathf.Max(minX+0.5f, posCell.x);
        posCell.x = Mathf.Min(posCell.x, maxX-0.5f);
        posCell.y = Mathf.Max(minY+0.5f, posCell.y);
        posCell.y = Mathf.Min(posCell.y, maxY-0.5f);
        posUI = m_kMatCell2UI.MultiplyPoint(posCell);
        m_kDragBtnObj.transform.localPosition = posUI;
    }

    bool checkVisible(Vector3 pos)
    {
        // The bounds are strict: a snapped center such as 0.5 passes with minX 0, while a value
        // equal to a bound fails.
        if( pos.x < maxX &&
           minX < pos.x &&
           pos.y < maxY &&
           minY < pos.y)
        {
            return true;
        }

        return false;
    }

    //拖近button
    void OnDragStart()
    {
        _active();
    }

    void OnDragEnd()
    {
    }

    void OnDragBtnClick(GameObject kGo)
    {
        _active();
    }

    void _active()
    {
        // Only the change from NORMAL to ACTIVE touches the floor and the arrow. The broadcast
        // always goes out, so other active items deselect.
        if (m_eState == State.NORMAL)
        {
            m_kBuzhenMain.SetFloorType((int)UIBuzhenMain.FloorType.TransparentFloor, gameObject);
            setActive();
        }

        MessageHelper.Broadcast<int,int>(MessageName.MN_BuZhenObjClick, m_nIndexOfTroop, m_nMiliType);

        if (m_bChange)
        {
            return;
        }

        m_bChange = true;
        ScaleChange(true);
    }

    void OnMSGBuZhenObjClick(int nIndex, int eType)
    {
        // Another troop was selected, so this one drops to NORMAL and sets the floor to the
        // untouchable type.
        if (nIndex != m_nIndexOfTroop && m_eState == State.ACTIVE)
        {
            m_kBuzhenMain.SetFloorType((int)UIBuzhenMain.FloorType.UnableTouch, gameObject);
            setNormal();
        }
    }

    void OnMSGZhanfaSelect(int nIndex)
    {
        // Only the active item applies the chosen tactic. The slot index becomes a tactic ID for
        // the current unit type, and the tactic is saved at once.
        if (m_eState == State.ACTIVE)
        {
            m_nZhanfa = _getZhanfaFromIndex(nIndex);
            setZhanfaArrow(m_nZhanfa);
            setMilitypeSprite();

            SYSBuduiSystem.SaveZhanfa(m_nIndexOfTroop, m_nZhanfa, m_eBattleType, m_nGroupIndex);
        }
    }

    void OnMSGWarItemSelect(int nid, string desc)
    {
        // Any war item selection returns this item to NORMAL.
        setNormal();
    }

    int _getZhanfaFromIndex(int nIndex)
    {
        int zhanfa = TechSystem.GetZhanfaID(m_nMiliType, nIndex);
        return zhanfa;
    }

    public void SetIconDepth(int iDepth)
    {
        m_kMilitypeTex.depth = iDepth;
    }

    /// <summary>
    /// 检查是否有移动.
    /// </summary>
    public bool IsMoved()
    {
        // An empty slot never counts as moved.
        if (!SYSBuduiSystem.HasValidWarriorInPosition(m_nIndexOfTroop, m_eBattleType, m_nGroupIndex))
        {
           return false;
        }
        return m_kOldPosRelative != m_kPosRelative;
    }

    /// <summary>
    /// 保存位置信息.
    /// </summary>
    public void SavePostion()
    {
        m_kOldPosRelative = m_kPosRelative;
    }

    /// <summary>
    /// 复位.
    /// </summary>
    public void Reset()
    {
        // Restores the remembered fraction through SetPosition only when it differs, which also
        // re-registers the cell.
        if (m_kOldPosRelative != m_kPosRelative)
        {
            m_kPosRelative = m_kOldPosRelative;
            SetPosition(m_kPosRelative);
        }
    }


    //本地坐标
    public Vector2 GetPos()
    {
        Vector2 retPos;

        Vector3 lpos = m_kIconBlockObj.transform.localPosition;
        // Local UI position of the icon, not the grid fraction.
        retPos = new Vector2(lpos.x,m_kIconBlockObj.transform.localPosition.y);
        return retPos;
    }


    int _clapZhanfa(int nZhanfa)
    {
        int nRet;
        if (m_nMiliType == (int)SDGlobalDefine.MT_QIANGBING)
        {
            // MT_QIANGBING keeps 0 to 1, MT_GONGBING 2 to 3, and any other type 4 to 7. E.g. 5
            // with MT_GONGBING gives 3.
            nRet = Mathf.Clamp(nZhanfa, 0, 1);
        }
        else if (m_nMiliType == (int)SDGlobalDefine.MT_GONGBING)
        {
            nRet = Mathf.Clamp(nZhanfa, 2, 3);
        }
        else
        {
            nRet = Mathf.Clamp(nZhanfa, 4, 7);
        }
        return nRet;
    }


    public int GetWarriorIndex()
    {
        return m_nIndexOfTroop;
    }

    public int GetWarroirZhanfa()
    {
        return m_nZhanfa;
    }

    public Vector2 GetWarriorPos()
    {
        // Converts the grid fraction back to battle coordinates.
        return SYSBuduiSystem.RelativePos2BattlePos(m_kPosRelative);
    }
}
