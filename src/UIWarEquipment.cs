/*
 * Controls one draggable war equipment piece on the formation grid held by m_kBuzhen. Positions
 * live in three spaces: UI local coordinates; cell coordinates, reached through the matrices built
 * in calcTrans; and relative coordinates, which are cell values divided by the column or row count
 * and are what gets stored and exchanged with m_kBuzhen. Init must run first, because it binds the
 * piece to a deploy entry, sets the Y limits for its area and builds the matrices every later
 * conversion uses. While the piece is ACTIVE, Update snaps the icon block to the free visible cell
 * under the drag button. LateUpdate clamps the button and pulls it back onto the block once the
 * pointer is released.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using sanguoprotocol;

public class UIWarEquipment : MonoBehaviour
{
    /// <summary>
    /// Cell-space limits. checkVisible treats them as exclusive, and checkBoundary keeps points at
    /// least half a cell inside them. Init and GetMax4Pos overwrite the Y pair from config
    /// according to the leg area.
    /// </summary>
    public int maxX = 11;
	public int maxY = 6;
	public int minX = 0;
	public int minY = 0;


    public enum State
    {
        NORMAL = 0,
        ACTIVE = 1,
    };

    /// <summary>
    /// Only ACTIVE runs the per-frame drag logic in Update and LateUpdate.
    /// </summary>
    public State m_eState = State.NORMAL;

    public GameObject		m_kDragBtnObj;
    public GameObject		m_kIconBlockObj;
	public UITexture		m_kIcon;
	public UILabel			m_kName;
    public GameObject m_kBattlePanel;
    public UIBuzhenMain		m_kBuzhen;
	public GameObject		m_kArrow;
	public GameObject		m_kRange;

    private CSVEquipment.Item m_kItem = null;
    private CSVEquipmentEffect.Item m_kEffectItem = null;
    private Vector3 m_nTopPos = new Vector3();

    private bool m_bChange = false;
    /// <summary>
    /// Current position in relative space (cell x / ms_nCellCol, cell y / ms_nCellRow); the grid
    /// paths set it from snapped cell centers.
    /// </summary>
    private Vector2 m_kPosRelative = Vector2.zero;
    /// <summary>
    /// Last saved position in the same space; IsMoved and Reset compare against it.
    /// </summary>
    private Vector2 m_kOldPosRelative = Vector2.zero;
    /// <summary>
    /// Area index from the equipment level data. It selects the config Y limits and is passed to
    /// SetFloorType while the piece is active.
    /// </summary>
    private int m_nLegArea = -1;
    /// <summary>
    /// Index into the deploy data list; it is -1 before Init binds it and after Clear.
    /// </summary>
    private int m_nIndexOfTroop = -1;
    private EquipmentDeployData m_kDeployData = null;

    /// <summary>
    /// Cell-to-UI transform and its inverse; both keep their default value until calcTrans runs.
    /// </summary>
    public Matrix4x4 m_kMatCell2UI;
    public Matrix4x4 m_kMatUI2Cell;

	void Start()
    {
		UIEventListener.Get(m_kDragBtnObj).onClick += new UIEventListener.VoidDelegate(OnDragBtnClick);
		m_bChange = false;
	}
    public void Clear()
    {
        m_nIndexOfTroop = -1;
    }
    public int GetIndexID()
    {
        return m_nIndexOfTroop;
    }

	void OnDestroy()
    {
        MessageHelper.RemoveListener<int, string>(MessageName.MN_SelectWarItem, new MessageHandler<int, string>(OnMSGWarItemClick));
		MessageHelper.RemoveListener<int, int>(MessageName.MN_BuZhenObjClick, new MessageHandler<int, int>(OnMSGBuZhenObjClick));
	}

	void Update()
    {
        if (State.ACTIVE == m_eState)
        {
			checkMove();
		}
	}

    // 以摄像机近裁剪面为z=0 左手坐标系
    void LateUpdate()
    {
        // Clamping runs before the release check, so a released button lands on the icon block.
        // After that, the block's z is recomputed every frame from its y (z = y / 1000 - 1, so y =
        // 200 gives -0.8), which ties depth to vertical position.
        if (m_eState == State.ACTIVE)
        {
			restrictDragBtnMove();
			moveDragBtn2Icon();
		}

        // 这样才显示在最上层
        m_kIconBlockObj.transform.localPosition = new Vector3(m_kIconBlockObj.transform.localPosition.x, m_kIconBlockObj.transform.localPosition.y, m_kIconBlockObj.transform.localPosition.y / 1000.0f - 1.0f);
	}

	/// <summary>
	/// Picks a starting relative position for equipment nId dropped at UI point pos. It loads the
	/// area's Y limits, rebuilds the matrices and converts pos to a cell center, falling back to
	/// getEmptyPos when that cell is outside the limits or occupied. The result is also stored in
	/// m_kPosRelative. Returns (100, 100) without changing anything when the type has no level
	/// info.
	/// </summary>
	public Vector2 GetMax4Pos(int nId, Vector3 pos)
    {
		Vector2 cellDefaultPos = new Vector2(100f, 100f);

        int nTypeId = Singleton<SYSBuduiSystem>.Instance().GetBaseTypeById(nId);
        CSVEquipmentLevelInfo.Item kEquipLevel = CSVEquipmentLevelInfo.Instance().GetItem(nTypeId);

        if (kEquipLevel == null)
            return cellDefaultPos;

        m_nLegArea = kEquipLevel.nAreaIndex;
        
        string sValue;
        // Only areas 1 and 2 change the Y limits; any other area keeps the current values. A
        // config value that is not an integer makes int.Parse throw.
        switch (m_nLegArea)
        {
            case 1:
                if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Max01y", out sValue))
                {
                    maxY = int.Parse(sValue);
                }
                else
                {
                    maxY = 0;
                }
                if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Min01y", out sValue))
                {
                    minY = int.Parse(sValue);
                }
                else
                {
                    minY = -6;
                }
                break;
            case 2:
                if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Max02y", out sValue))
                {
                    maxY = int.Parse(sValue);
                }
                else
                {
                    maxY = 0;
                }
                if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Min02y", out sValue))
                {
                    minY = int.Parse(sValue);
                }
                else
                {
                    minY = -12;
                }
                break;
        }


        calcTrans();
        
        // The battle panel's local x and y are subtracted first, so pos is in the space the
        // matrices map from.
        pos -= new Vector3(m_kBattlePanel.transform.localPosition.x, m_kBattlePanel.transform.localPosition.y, 0);

        Vector3 posCell = m_kMatUI2Cell.MultiplyPoint(pos);
        clapToCellCenter(ref posCell);
        if (false == (this.checkVisible(posCell)
                      && m_kBuzhen.IsEquipmentPosEmpty(this.calcRelativePos(posCell))))
        {
            posCell = this.getEmptyPos();
        }
        // 可有可无
        this.checkBoundary(ref posCell);

        m_kPosRelative = this.calcRelativePos(posCell);
        

        cellDefaultPos = new Vector2(m_kPosRelative.x, m_kPosRelative.y);
		return cellDefaultPos;
	}

	/// <summary>
	/// Binds the piece to deploy entry nIndex and loads everything derived from it. Both listeners
	/// are added before any check, so they exist even when a later early return leaves the piece
	/// half set up. An out-of-range index hides the piece.
	/// </summary>
	public void Init(int nIndex, bool create = false)
    {
        MessageHelper.AddListener<int, string>(MessageName.MN_SelectWarItem, new MessageHandler<int, string>(OnMSGWarItemClick));
		MessageHelper.AddListener<int, int>(MessageName.MN_BuZhenObjClick, new MessageHandler<int, int>(OnMSGBuZhenObjClick));
		
        EquipmentDeployAsset kEquipmentDeploy = m_kBuzhen.GetEquipmentDeploy();
        if (null == kEquipmentDeploy || null == kEquipmentDeploy.DeployData)
        {
            return;
        }

        if (nIndex < 0 || nIndex >= kEquipmentDeploy.DeployData.Count)
        {
			gameObject.SetActive(false);
			return;
		}
		
		m_nIndexOfTroop = nIndex;
        m_kDeployData = kEquipmentDeploy.DeployData[m_nIndexOfTroop];

        int nEqupId = m_kDeployData.EquipmentTypeID;
        int nTypeId = Singleton<SYSBuduiSystem>.Instance().GetBaseTypeById(nEqupId);

        CSVEquipmentLevelInfo.Item kEquipLevel = CSVEquipmentLevelInfo.Instance().GetItem(nTypeId);

        if (null == kEquipLevel)
            return;


        m_kItem = CSVEquipment.Instance().GetItem(nEqupId);
        if (null == m_kItem)
        {
            return;
        }

        setName(m_kItem.strName);
        
        #region icon
        RenderUtility.LoadUITexture(m_kIcon, m_kItem.strIcon, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
        string strScale = m_kItem.strScale;
        CInt3ParamList kIconParam = new CInt3ParamList();
        kIconParam.SetData(strScale);
        List<SParamData3> list3 = kIconParam.GetList();

        // Applied only when the parsed scale string yields at least three entries; the first
        // entry's three values become the icon's x, y and uniform scale.
        if (list3.Count >= 3)
        {
            float fx = list3[0].m_iParam1;
            float fy = list3[0].m_iParam2;
            float fScale = list3[0].m_iParam3;

            m_kIcon.transform.localPosition = new Vector3(fx, fy, m_kIcon.transform.localPosition.z);
            m_kIcon.transform.localScale = new Vector3(fScale, fScale, m_kIcon.transform.localScale.z);
        }
        #endregion
        #region Skill Range

        int nEffectId = m_kItem.nEffectID;

        m_kEffectItem = CSVEquipmentEffect.Instance().GetItem(nEffectId);
        // Returning here also skips the Y limits, calcTrans and the saved old position below, so
        // the matrices keep their default value.
        if (null == m_kEffectItem)
        {
            return;
        }
        // Effect range becomes a range-circle scale of range / 8 × 200, truncated to an integer:
        // range 12 gives 300 and range 1 gives 25.
        float fRange = (int)((m_kEffectItem.fEffectRange / 8.0f) * 200.0f);
        m_kRange.transform.localScale = new Vector3(fRange, fRange, 1);
        #endregion

        m_nLegArea = kEquipLevel.nAreaIndex;
        string sValue ;
        // Same area-based Y limits and defaults as in GetMax4Pos.
        switch (m_nLegArea)
        {
            case 1:
                if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Max01y", out sValue))
                {
                    maxY = int.Parse(sValue);
                }
                else
                {
                    maxY = 0;
                }

                if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Min01y", out sValue))
                {
                    minY = int.Parse(sValue);
                }
                else
                {
                    minY = -6;
                }


                break;
            case 2:
                if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Max02y", out sValue))
                {
                    maxY = int.Parse(sValue);
                }
                else
                {
                    maxY = 0;
                }

                if (Singleton<UT_IniConfigSystem>.Instance().Get("BuZhen", "Min02y", out sValue))
                {
                    minY = int.Parse(sValue);
                }
                else
                {
                    minY = -12;
                }
                break;
        }
        
        calcTrans();

        // 装备保存位置用
        if (m_kDeployData != null)
        {
            // The saved position goes through the same battle conversion, UI round trip and cell
            // snap as setPosition, so IsMoved compares two values rounded the same way.
            Vector2 kOldPos = new Vector2(m_kDeployData.fPosx, m_kDeployData.fPosy);
            if (SYSBuduiSystem.IsBattleTroop(m_kBuzhen.m_eBattleType))
            {
                kOldPos = SYSBuduiSystem.BattlePos2RelativePos(kOldPos);
            }
            Vector3 posOldCell = m_kMatUI2Cell.MultiplyPoint(TransRalativePosToUI(kOldPos.x, kOldPos.y, 0));
            clapToCellCenter(ref posOldCell);
            m_kOldPosRelative = calcRelativePos(posOldCell);
        }
    }

    /// <summary>
    /// Places the piece from the current deploy data; Init must already have set the index and the
    /// matrices.
    /// </summary>
    public void RefreshUI()
    {
        setPosition();
    }

    void setName(string name)
    {
		m_kName.text = name;
	}

    public Vector2 GetRelativePos()
    {
        return m_kPosRelative;
    }

    public int GetDeployDataId()
    {
        if (null == m_kDeployData)
            return -1;
        return m_kDeployData.EquipmentTypeID;
    }

	private void setMilitypeSprite()
    {
	}

    public void setActive()
    {
        m_eState = State.ACTIVE;
        showLegArea(true);
    }

    public void setNormal()
    {
        m_eState = State.NORMAL;
        showLegArea(false);
	}

	/// <summary>
	/// Showing displays the arrow, shows the range circle only when the effect's nShowFlag is
	/// nonzero, and highlights the floor for this leg area. Hiding turns off both objects and
	/// passes -1 to clear the floor.
	/// </summary>
	private void showLegArea(bool bShow)
    {
		if (bShow)
        {
            m_kArrow.SetActive ( true );

            if (null != m_kEffectItem)
            {
                int nFlag = m_kEffectItem.nShowFlag;
                if (nFlag == 0)
                {
                    m_kRange.SetActive(false);
                }else
                {
                    m_kRange.SetActive(true);
                }
                    
            }

            m_kBuzhen.SetFloorType(m_nLegArea, this.gameObject);
        }
        else
        {
            m_kArrow.SetActive ( false );
            m_kRange.SetActive ( false );

            m_kBuzhen.SetFloorType(-1, this.gameObject);
        }
	}

    /// <summary>
    /// Float division into grid fractions. For example, with a column count of 10, cell x 2.5 gives
    /// relative x 0.25.
    /// </summary>
    Vector2 calcRelativePos(Vector2 kPosCell)
    {
        Vector2 posRelative = Vector2.zero;
        posRelative.x = kPosCell.x / UIBuzhenMain.ms_nCellCol;
        posRelative.y = kPosCell.y / UIBuzhenMain.ms_nCellRow;
        return posRelative;
    }

    // 根据拖动情况计算拾取框位置
    private void checkMove() 
    {
        // The icon block moves only when the snapped cell under the drag button is inside the
        // limits and free; otherwise it stays on its last valid cell while the button keeps
        // following the pointer.
        Vector3 posIconObj = m_kDragBtnObj.transform.localPosition;
        Vector3 posIconBase = m_kMatUI2Cell.MultiplyPoint(posIconObj);

        clapToCellCenter(ref posIconBase);
        if (false == this.checkVisible(posIconBase))
        {
            return;
        }
        Vector2 posRelative = this.calcRelativePos(posIconBase);
        if (false == m_kBuzhen.IsEquipmentPosEmpty(posRelative))
        {
            return;
        }
        m_kPosRelative = posRelative;

        Vector3 posUI = m_kMatCell2UI.MultiplyPoint(posIconBase);
        posUI.z = m_kIconBlockObj.transform.localPosition.y / 1000.0f - 1.0f;
        m_kIconBlockObj.transform.localPosition = posUI;
    }

    void clapToCellCenter(ref Vector3 kPosCell)
    {
        // Snaps to the center of the cell containing the point, mirrored around zero: 2.3 becomes
        // 2.5 and -2.3 becomes -2.5. Mathf.Sign returns 1 for zero, so 0 becomes 0.5.
        kPosCell.x = (Mathf.Floor(Mathf.Abs(kPosCell.x)) + 0.5f) * Mathf.Sign(kPosCell.x);
        kPosCell.y = (Mathf.Floor(Mathf.Abs(kPosCell.y)) + 0.5f) * Mathf.Sign(kPosCell.y);
    }

    // 统一到iconblock位置上来 两个是同步的
    void moveDragBtn2Icon() 
    {
        // A release means no touches on touch devices, or the left mouse button not held
        // otherwise; only then does the drag button jump back onto the icon block.
        bool bRelease = false;
        if (SanguoDef.canTouch())
        {
            if (Input.touchCount == 0)
            {
                bRelease = true;
            }
        }
        else
        {
            if (false == Input.GetMouseButton(0))
            {
                bRelease = true;
            }
        }

        if (bRelease)
        {
            m_kDragBtnObj.transform.localPosition = m_kIconBlockObj.transform.localPosition;
        }
        return;
    }

    void setPosition()
    {
        // An out-of-range index or a null entry hides the piece. Otherwise the stored position,
        // converted from battle space for battle troops, is written to both objects.
        // m_kPosRelative is then re-derived from the snapped cell, so it ends on a cell center
        // even if the stored value did not.
        EquipmentDeployAsset kEquipmentDeploy = m_kBuzhen.GetEquipmentDeploy();
        if (null == kEquipmentDeploy || null == kEquipmentDeploy.DeployData)
        {
            return;
        }

        if (m_nIndexOfTroop < 0 || m_nIndexOfTroop >= kEquipmentDeploy.DeployData.Count)
        {
            gameObject.SetActive(false);
            return;
        }

        m_kDeployData = kEquipmentDeploy.DeployData[m_nIndexOfTroop];
        if (null == m_kDeployData)
        {
            gameObject.SetActive(false);
            return;
        }

        if (SYSBuduiSystem.IsBattleTroop(m_kBuzhen.m_eBattleType))
        {
            m_kPosRelative = SYSBuduiSystem.BattlePos2RelativePos(new Vector2(m_kDeployData.fPosx, m_kDeployData.fPosy));
        }
        else
        {
            m_kPosRelative.x = m_kDeployData.fPosx;
            m_kPosRelative.y = m_kDeployData.fPosy;
        }

        Vector3 posUI = TransRalativePosToUI(m_kPosRelative.x, m_kPosRelative.y, m_kIconBlockObj.transform.localPosition.z);
        posUI.z = m_kIconBlockObj.transform.localPosition.y / 1000.0f - 1.0f;
        m_kIconBlockObj.transform.localPosition = posUI;
        m_kDragBtnObj.transform.localPosition = posUI;

        Vector3 posCell = m_kMatUI2Cell.MultiplyPoint(posUI);
        clapToCellCenter(ref posCell);
        m_kPosRelative = calcRelativePos(posCell);

        gameObject.SetActive(true);
    }

    void SetPosition(Vector2 pos)
    {
        // Used by Reset. It places the piece the same way as setPosition but from a given relative
        // position, without reading the deploy data or changing the object's active state.
        Vector3 posUI = TransRalativePosToUI(pos.x, pos.y, m_kIconBlockObj.transform.localPosition.z);
        posUI.z = m_kIconBlockObj.transform.localPosition.y / 1000.0f - 1.0f;
        m_kIconBlockObj.transform.localPosition = posUI;
        m_kDragBtnObj.transform.localPosition = posUI;

        Debug.Log("index: " + m_nIndexOfTroop + " pos: " + posUI.ToString());

        Vector3 posCell = m_kMatUI2Cell.MultiplyPoint(posUI);
        clapToCellCenter(ref posCell);
        m_kPosRelative = calcRelativePos(posCell);
        Debug.Log("index: " + m_nIndexOfTroop + "Cell pos: " + posCell.ToString());
    }

    Vector3 TransRalativePosToUI(float fx, float fy, float zUI)
    {
        // Relative to cell: multiply by the column and row counts, then map through the cell-to-UI
        // matrix.
        Vector3 posCell = new Vector3(fx * UIBuzhenMain.ms_nCellCol, fy * UIBuzhenMain.ms_nCellRow, 0);
        Vector3 posUI = m_kMatCell2UI.MultiplyPoint(posCell);
        return posUI;
    }

    // 有特定的顺序
    void calcTrans()
    {

        // The shear in matBias acts on cell coordinates first (x' = x + tan(angle) · y through
        // m01). Then come the scale by cell width, the rotation (q2 about x first, then q1 about
        // z) and the translation. Changing the multiplication order changes the grid's shape on
        // screen, and the inverse below must follow any change.
        Vector3 pos = new Vector3(-840, -186.5f, 0);
        Quaternion q1 = Quaternion.AngleAxis(-33.51f, Vector3.forward); // 可改变
        Quaternion q2 = Quaternion.AngleAxis(180, Vector3.right); //可改变
        Quaternion q = q1 * q2;
        Vector3 scale = new Vector3(UIBuzhenMain.ms_fCellWidth, UIBuzhenMain.ms_fCellWidth, 1);


        Matrix4x4 matCell2UI = Matrix4x4.TRS(pos, q, scale);
        Matrix4x4 matBias = Matrix4x4.identity;
        matBias.m01 = Mathf.Tan(-0.40142571982274648000211099331908f); // 倾斜的
        m_kMatCell2UI = matCell2UI * matBias;

        m_kMatUI2Cell = m_kMatCell2UI.inverse;
    }

    void restrictDragBtnMove()
    {
        // Round-trips the drag button through cell space so it cannot leave the half-cell-inset
        // limits; it is clamped but not snapped to a center.
        Vector3 posUI = m_kDragBtnObj.transform.localPosition;
        Vector3 posCell = m_kMatUI2Cell.MultiplyPoint(posUI);

        checkBoundary(ref posCell);

        posUI = m_kMatCell2UI.MultiplyPoint(posCell);
        m_kDragBtnObj.transform.localPosition = posUI;
    }
    
    bool checkVisible(Vector3 pos)
    {
		// Strict bounds: with minX 0 and maxX 11, centers 0.5 through 10.5 pass.
		return pos.x < maxX && pos.x > minX 
            && pos.y < maxY && pos.y > minY;
	}

    void checkBoundary(ref Vector3 kPosCell)
    {
        // -0.5f 坐标系的原点并不是装备位置x=0,y=0是第一个格子的中心位置，所以当位置x+2时，被装备会绘到ui上面原点的右边，这里帮他返回去
        kPosCell.x = Mathf.Max(minX + 0.5f, kPosCell.x);
        // With minX 0 and maxX 11, x ends between 0.5 and 10.5.
        kPosCell.x = Mathf.Min(kPosCell.x, maxX - 0.5f);

        kPosCell.y = Mathf.Max(minY + 0.5f, kPosCell.y);
        kPosCell.y = Mathf.Min(kPosCell.y, maxY - 0.5f);
    }

    Vector3 getEmptyPos()
    {
        // Scans from the top-right center (maxX - 0.5, maxY - 0.5) leftwards one cell at a time;
        // after passing minX it restarts at the right on the row below, and it returns the first
        // free cell. For example, with minX 0 and maxX 11, x runs from 10.5 down to 0.5, then -0.5
        // wraps.
        float x = maxX - 0.5f;
        float y = maxY - 0.5f;
        while (false == m_kBuzhen.IsEquipmentPosEmpty(calcRelativePos(new Vector2(x, y))))
        {
            if (--x < minX)
            {
                x = maxX - 0.5f;
                --y;
            }
        }
        return new Vector3(x, y, 0);
    }

    public  void OnDragStart()
    {
		_active();
	}
	
	void OnDragEnd()
    {
        // Reports the final relative position to m_kBuzhen under this piece's index.
        m_kBuzhen.ModifWarItemPos(m_nIndexOfTroop, m_kPosRelative);
		return ;
	}
	
	public void OnDragBtnClick(GameObject kGo)
    {
        _active();
	}

    /// <summary>
    /// Shared by drag start and click. It activates the piece, builds a tooltip from the equipment
    /// name in a color tag plus its attribute description, and broadcasts it with this index. Any
    /// other piece that is ACTIVE and receives the broadcast returns to NORMAL.
    /// </summary>
    void _active()
    {
        if (State.NORMAL == m_eState)
        {
			setActive();
		}

        if (null == m_kDeployData)
            return;

        int nToolID = m_kDeployData.EquipmentTypeID;

        CSVEquipment.Item kEquip = CSVEquipment.Instance().GetItem(nToolID);
        if (null == kEquip)
        {
            return;
        }

        List<int> attribList = new List<int>();

        EquipmentAssetData kEquipmentAssetData = Singleton<SYSBuduiSystem>.Instance().CheckHasEquipment(nToolID);

        if (null == kEquipmentAssetData)
        {
            // Equipment the player does not own is described with four zero attribute levels.
            for (int i = 0; i < 4; i++)
            {
                attribList.Add(0);
            }
        }
        else
        {
            attribList = kEquipmentAssetData.AttributeLevel;
        }

        // The item looked up above is used, since m_kItem is set only in Init.
        string strEquipAtt = Singleton<SYSBuduiSystem>.Instance().GetEquipmentAttDesc(kEquip.id, attribList);

        string sName = "[fedc6f]" + kEquip.strName + "[-]\n" + strEquipAtt;

        MessageHelper.Broadcast(MessageName.MN_SelectWarItem, m_nIndexOfTroop, sName);


        if (false == m_bChange)
        {
            m_bChange = true;
        }

    }
    
	void OnMSGWarItemClick(int nIndex,string desc)
    {	
		if (nIndex != m_nIndexOfTroop && State.ACTIVE == m_eState)
        {
			setNormal();
		}
	}

	/// <summary>
	/// Any formation object click returns this piece to NORMAL, whatever the index.
	/// </summary>
	void OnMSGBuZhenObjClick(int nIndex, int eType)
    {
		setNormal();
		return ;
	}

    public void SetIconDepth(int iDepth)
    {
        m_kIcon.depth = iDepth;
    }

    public bool IsMoved()
    {
        // True when the current position differs from the last saved or initial one.
        return m_kOldPosRelative != m_kPosRelative;
    }

    // 保存位置
    public void SavePostion()
    {
        m_kOldPosRelative = m_kPosRelative;
    }

    // 重设位置
    public void Reset()
    {
        // Only re-places the objects when the position actually changed since the last save.
        if (m_kPosRelative != m_kOldPosRelative)
        {
            m_kPosRelative = m_kOldPosRelative;
            SetPosition(m_kPosRelative);
        }
    }

    public int GetWarEquipmentIndex()
    {
        return m_nIndexOfTroop;
    }

    public Vector2 GetWarEquipmentPos()
    {
        return SYSBuduiSystem.RelativePos2BattlePos(m_kPosRelative);
    }
}
