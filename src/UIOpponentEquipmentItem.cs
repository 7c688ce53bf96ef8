/*
 * Places an equipment marker on the formation grid UI. Init builds the cell-to-UI matrix, turns
 * the item's relative grid position into a local UI position, then loads the icon and name from
 * the equipment effect table and activates the marker. Helpers also map an opponent troop's world
 * position, read from the level and strategy tables, onto the same grid.
 */
using UnityEngine;

public class UIOpponentEquipmentItem : MonoBehaviour {
    public UITexture                     m_kMilitypeSprite;
    public UILabel                       m_kName;

    public Matrix4x4                    m_kMatCell2UI;
    public Matrix4x4                    m_kMatUI2Cell;

	void Start () {
        
	}
	
	// Update is called once per frame
	void Update () {

	}

    public void Init(CSVLevelEquipmentInfo.Item kItem)
    {
        if (kItem == null)
        {
            return;
        }
        calcTrans();
        Vector3 kPosUI = TransRalativePosToUI(kItem.fPosX, kItem.fPosY, 0.0f);
        transform.localPosition = kPosUI;
        int nEquipmentId = kItem.nEquipmentEffectID;
        CSVEquipmentEffect.Item kEquipItem = CSVEquipmentEffect.Instance().GetItem(nEquipmentId);
        // A missing effect row returns after the position is set but before the marker is
        // activated.
        if (kEquipItem == null)
        {
            return;
        }

        RenderUtility.LoadUITexture(m_kMilitypeSprite, kEquipItem.strIcon);
        m_kName.text = kEquipItem.strName;
        gameObject.SetActive(true);
    }

    private void setMilitypeSprite(int nMiliType, int iLevel)
    {

    }

    private void setPosition(int nLevel, int nTroop)
    {
        Vector3 kPosUI = TransOpponentWorldPosToUI(nLevel, nTroop);
        transform.localPosition = kPosUI;
    }

    //compute a point should be on the cell center
    private void clapToCellCenter(ref Vector3 kPosCell)
    {
        // For example, x 2.5 gives floor(2.4) = 2, plus 1 is 3, and y 2.5 gives 2, plus 2 is 4.
        kPosCell.x = (Mathf.Floor(Mathf.Abs(kPosCell.x - 0.1f)) * Mathf.Sign(kPosCell.x)) + 1.0f;
        kPosCell.y = (Mathf.Floor(Mathf.Abs(kPosCell.y - 0.1f)) * Mathf.Sign(kPosCell.y)) + 2.0f;
    }

    private Vector3 TransRalativePosToUI(float fx, float fy, float zUI)
    {
        // fx and fy are fractions of the grid, scaled to cell units by the column and row counts;
        // fx 0.5, for example, lands halfway across the columns.
        Vector3 kPosCell = new Vector3(fx * UIBuzhenMain.ms_nCellCol, fy * UIBuzhenMain.ms_nCellRow, 0);
        kPosCell = m_kMatCell2UI.MultiplyPoint(kPosCell);
        return kPosCell;
    }

    private Vector3 TransOpponentWorldPosToUI(int nLevel, int nTroop)
    {
        // Only battlefield row 0 is used for size and origin.
        CSVBattlefield.Item kBattlefieldItem = CSVBattlefield.Instance().GetItem(0);
        float fWidth = kBattlefieldItem.fWidth;
        float fHeight = kBattlefieldItem.fHeight;
        Vector3 kMyWorldOrigin = new Vector3(-kBattlefieldItem.fBuzhenLeftTopX + fHeight, 0.0f, kBattlefieldItem.fBuzhenLeftTopY);
        Vector3 kOpponentWorldPos = getOpponentWorldPos(nLevel, nTroop);
        // The z offset from the origin divided by width becomes the column fraction, and the x
        // offset divided by height becomes the row fraction, which is why they are passed swapped.
        float fy = (kMyWorldOrigin.z - kOpponentWorldPos.z) / fWidth;
        float fx = (kMyWorldOrigin.x - kOpponentWorldPos.x) / fHeight;

        Vector3 kOpponentUIPos = TransRalativePosToUI(fy, fx, transform.localPosition.z);
        return kOpponentUIPos;
    }

    private Vector3 getOpponentWorldPos(int nLevel, int nTroop)
    {
        CSVLevel.Item kLevelItem = CSVLevel.Instance().GetItem(nLevel);
        if (kLevelItem == null)
        {
            return Vector3.zero;
        }
        CSVStrategy.Item kStrategyItem = CSVStrategy.Instance().GetItem(kLevelItem.nStrategy);
        if (kStrategyItem == null)
        {
            return Vector3.zero;
        }

        Vector3 kRet = Vector3.zero;
        // Troops outside 0 to 4, like a missing level or strategy row, give Vector3.zero, and y is
        // always 0.
        switch (nTroop)
        {
            case 0:
                kRet.x = kStrategyItem.fx0;
                kRet.z = kStrategyItem.fz0;
                break;
            case 1:
                kRet.x = kStrategyItem.fx1;
                kRet.z = kStrategyItem.fz1;
                break;
            case 2:
                kRet.x = kStrategyItem.fx2;
                kRet.z = kStrategyItem.fz2;
                break;
            case 3:
                kRet.x = kStrategyItem.fx3;
                kRet.z = kStrategyItem.fz3;
                break;
            case 4:
                kRet.x = kStrategyItem.fx4;
                kRet.z = kStrategyItem.fz4;
                break;
        }
        return kRet;
    }

    private void calcTrans()
    {
        Vector3 kPos = new Vector3(210, 547, 0);
        Quaternion kQuat = Quaternion.AngleAxis(-33.51f, Vector3.forward);
        Quaternion kQuatx = Quaternion.AngleAxis(180f, Vector3.right);
        // kQuatx is applied first, flipping y and z, and then the rotation about z.
        kQuat = kQuat * kQuatx;
        Vector3 kScale = new Vector3(UIBuzhenMain.ms_fCellWidth, UIBuzhenMain.ms_fCellWidth, 1);
        Matrix4x4 kMatRS = Matrix4x4.TRS(kPos, kQuat, kScale);
        Matrix4x4 kMatRing = Matrix4x4.identity;

        // kMatRing is applied before the rotation and scale, shearing x by y: x' = x +
        // tan(-0.401425728) * y.
        kMatRing.m01 = Mathf.Tan(-0.401425728f);
        m_kMatCell2UI = kMatRS * kMatRing;

        // The inverse is kept for mapping UI positions back to cell space.
        m_kMatUI2Cell = m_kMatCell2UI.inverse;
    }
}
