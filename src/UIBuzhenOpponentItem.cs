/*
 * Places one enemy troop marker on the formation screen for a PVE level. Init stores the troop
 * slot and builds the cell-to-UI matrices. ShowPVE must come after Init, since it reads the slot
 * and converts through those matrices. ShowPVE looks up the level's warrior in the CSV tables and
 * fills the name, the unit texture and the quality frame. It then takes the strategy's world x/z
 * for the slot, turns it into fractions of the battlefield, then into grid cells, and finally into
 * a local UI position.
 */
using UnityEngine;
using sanguoprotocol;

public class UIBuzhenOpponentItem : MonoBehaviour {

    public GameObject m_kPVPRoot;
    public UISprite m_kArrorSprite;
    public UITexture m_kMilitypeSprite;
    public UISprite m_kBaseSprite;
    public UILabel m_kName;

    /// <summary>
    /// Troop slot 0 to 4. Any other value matches no case in ShowPVE or getOpponentWorldPos, which
    /// leaves warrior id 0 and a zero world position.
    /// </summary>
    int m_nIndexOfTroop = 0;

    // local transform

    public Matrix4x4 m_kMatCell2UI;
    public Matrix4x4 m_kMatUI2Cell;

    void Start()
    {
    }

    void Update()
    {
    }

    public void Init(int nIndex)
    {
        m_nIndexOfTroop = nIndex;

        calcTrans();
    }

    public void ShowPVE(int nLevel)
    {
        CSVLevel.Item curLevel = CSVLevel.Instance().GetItem(nLevel);
        // An unknown level returns at once, leaving the object's active state and contents as they
        // were.
        if (curLevel == null) {
            return;
        }

        int warriorId = 0;
        switch (m_nIndexOfTroop)
        {
            case 0: warriorId = curLevel.nWarrior0; break;
            case 1: warriorId = curLevel.nWarrior1; break;
            case 2: warriorId = curLevel.nWarrior2; break;
            case 3: warriorId = curLevel.nWarrior3; break;
            case 4: warriorId = curLevel.nWarrior4; break;
        }

        CSVLevelWarriors.Item warriorInfo = CSVLevelWarriors.Instance().GetItem(warriorId);
        // A missing warrior row hides the marker, so an empty slot of a level shows nothing.
        if (warriorInfo == null)
        {
            gameObject.SetActive(false);
            return;
        }

        gameObject.SetActive(true);
        m_kName.text = warriorInfo.strName;
        setMilitypeSprite(warriorInfo.nType, warriorInfo.nLevel);

        // The quality picks the frame sprite, e.g. quality 3 gives "di3".
        string baseSpriteName = "di" + warriorInfo.nQuality.ToString();
        m_kBaseSprite.spriteName = baseSpriteName;

        setPosition(nLevel, m_nIndexOfTroop);
    }

    void setMilitypeSprite(int nMiliType, int iLevel)
    {
        string strTexName = string.Empty;
        switch (nMiliType)
        {
            case (int)SDGlobalDefine.MT_QIANGBING:
                strTexName = "UI/BuZhen/qiang_blue_0"; 
                break;
            case (int)SDGlobalDefine.MT_GONGBING:
                strTexName = "UI/BuZhen/gong_blue_0";
                break;
            case (int)SDGlobalDefine.MT_QIBING:
                strTexName = "UI/BuZhen/qi_blue_0";
                break;
            default:
                strTexName = "UI/BuZhen/qiang_blue_0";
                break;
        }
        // The unit level is appended to the path, e.g. MT_QIBING at level 2 gives
        // "UI/BuZhen/qi_blue_02". Any unlisted type uses the qiang path.
        strTexName += iLevel.ToString();

        RenderUtility.LoadUITexture(m_kMilitypeSprite, strTexName, RenderUtility.MATERIALTYPE.MT_UNLIT_TRANSPARENT_COLORED);
    }


    void setPosition(int nLevel, int nTroop)
    {
        Vector3 posUI = TransOpponentWorldPosToUI(nLevel, nTroop);
        transform.localPosition = posUI;
    }

    void clapToCellCenter(ref Vector3 kPosCell)
    {
        // Snaps to an offset grid. x 3.4 gives floor(3.3)+1 = 4 and y 2.7 gives floor(2.6)+2 = 4.
        // The 0.1 shift keeps an exact integer in the lower cell, so x 4.0 also gives 4. Negatives
        // mirror through Sign, e.g. x -1.2 gives -1+1 = 0.
        kPosCell.x = Mathf.Floor(Mathf.Abs(kPosCell.x - 0.1f)) * Mathf.Sign(kPosCell.x) + 1.0f;
        kPosCell.y = Mathf.Floor(Mathf.Abs(kPosCell.y - 0.1f)) * Mathf.Sign(kPosCell.y) + 2.0f;
    }

    Vector3 TransRalativePosToUI(float fx, float fy, float zUI)
    {
        // Scales grid fractions to cell counts before snapping, e.g. a fraction of 0.5 with 10
        // columns gives 5, which snaps to floor(4.9)+1 = 5.
        Vector3 posCell = new Vector3(fx * UIBuzhenMain.ms_nCellCol, fy * UIBuzhenMain.ms_nCellRow, 0);
        clapToCellCenter(ref posCell);
        posCell = m_kMatCell2UI.MultiplyPoint(posCell);
        return posCell;
    }

    Vector3 TransOpponentWorldPosToUI(int nLevel, int nTroop)
    {
        // Row 0 of the battlefield table supplies the field size and the formation area's top-left
        // corner.
        CSVBattlefield.Item battlefield = CSVBattlefield.Instance().GetItem(0);
         float fTroopFieldWidth = battlefield.fWidth;
         float fTroopFieldHeight = battlefield.fHeight;

         // The corner's x is the negated configured X plus the field height. Its y stays 0, since
         // only x and z are compared.
         Vector3 leftTopPoint = new Vector3(-battlefield.fBuzhenLeftTopX+fTroopFieldHeight, 0, battlefield.fBuzhenLeftTopY);
         Vector3 objPos = getOpponentWorldPos(nLevel,nTroop);

        // World z runs across columns and world x down rows. E.g. width 20, corner z 10 and troop
        // z 0 give fxScale 0.5.
        float fxScale = (leftTopPoint.z - objPos.z) / fTroopFieldWidth;
        float fyScale = (leftTopPoint.x - objPos.x) / fTroopFieldHeight;

        Vector3 posUI = TransRalativePosToUI(fxScale, fyScale, transform.localPosition.z);
        return posUI;
     }

    Vector3 getOpponentWorldPos(int nLevel, int nTroop)
    {

        CSVLevel.Item curLevel = CSVLevel.Instance().GetItem(nLevel);
        if (curLevel == null)
        {
            return Vector3.zero;
        }

        CSVStrategy.Item stategyItem = CSVStrategy.Instance().GetItem(curLevel.nStrategy);

        if (stategyItem == null)
        {
            return Vector3.zero;
        }

        // y stays 0. An unknown level, strategy or slot yields the origin.
        Vector3 ret = Vector3.zero;
        switch (nTroop)
        {
            case 0:
                ret.x = stategyItem.fx0;
                ret.z = stategyItem.fz0;
                break;
            case 1:
                ret.x = stategyItem.fx1;
                ret.z = stategyItem.fz1;
                break;
            case 2:
                ret.x = stategyItem.fx2;
                ret.z = stategyItem.fz2;
                break;
            case 3:
                ret.x = stategyItem.fx3;
                ret.z = stategyItem.fz3;
                break;
            case 4:
                ret.x = stategyItem.fx4;
                ret.z = stategyItem.fz4;
                break;
        }


        return ret;
    }

    void calcTrans()
    {
        // The matrix applies the shear first, so x gains tan of the fixed angle times y. The
        // result is then scaled by the cell width, flipped 180 degrees about x, rotated about z
        // and moved to this offset.
        Vector3 vecTransLoacl = new Vector3(210.0f, 547.0f, 0);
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

   
}
