/*
 * Computes world positions for a commander and the soldier slots of a formation. The constructor
 * stores local offsets, with the commander at index 0 followed by (fX, 0, fZ) from the table for
 * the type, and the world list starts as a copy. UpdateGloabalData rotates the offsets so local +Z
 * faces the commander direction and moves them to the commander position. SetCammanderPosAndDir
 * reruns it, and GetPosG reads the result.
 */
using System.Collections.Generic;

using UnityEngine;

public class Formation
{
    #region ENUM

    public enum eFormationType
    {
        FT_QI = 0,
        FT_QIANG,
        FT_GONG,
    }

    #endregion

    #region MEMBER_VARIABLE
    private Vector3 m_kCommanderPosG;
    private Vector3 m_kCommanderDirG;

    private Matrix4x4 m_kMat;
    private Quaternion m_kQ;

    /// <summary>
    /// Number of slots converted, counting the commander; it must not exceed one plus the table's
    /// row count. Later slots keep their last values.
    /// </summary>
    private int m_nPosInUse;

    private List<Vector3> m_lsSoldirePosL;
    private List<Vector3> m_lsSoldirePosG;

    #endregion

    #region INTERFACE
    public Formation(eFormationType eType, Vector3 vPos, Vector3 vDir, int nPosInUse)
    {

        m_nPosInUse = nPosInUse;

        m_kMat = new Matrix4x4();
        m_kQ = new Quaternion();

        m_lsSoldirePosL = new List<Vector3>();
        m_lsSoldirePosG = new List<Vector3>();

        //preset commander pos, occupy the first element in global and local vector
        m_lsSoldirePosL.Add(Vector3.zero);
        m_lsSoldirePosG.Add(Vector3.zero);

        // Any other type adds no rows, leaving only the commander slot.
        if (eType == eFormationType.FT_QI)
        {
            foreach (var item in CSVFormationCavalry.Instance().m_kItems)
            {
                CSVFormationCavalry.Item kItem = item.Value;
                Vector3 vPre = new Vector3(kItem.fX, 0, kItem.fZ);
                m_lsSoldirePosL.Add(vPre);
                m_lsSoldirePosG.Add(vPre);
            }
        }
        else if (eType == eFormationType.FT_QIANG)
        {
            foreach (var item in CSVFormationSpear.Instance().m_kItems)
            {
                CSVFormationSpear.Item kItem = item.Value;
                Vector3 vPre = new Vector3(kItem.fX, 0, kItem.fZ);
                m_lsSoldirePosL.Add(vPre);
                m_lsSoldirePosG.Add(vPre);
            }
        }
        else if (eType == eFormationType.FT_GONG)
        {
            foreach (var item in CSVArcherFormation.Instance().m_kItems)
            {
                CSVArcherFormation.Item kItem = item.Value;
                Vector3 vPre = new Vector3(kItem.fX, 0, kItem.fZ);
                m_lsSoldirePosL.Add(vPre);
                m_lsSoldirePosG.Add(vPre);
            }
        }
        
        m_kCommanderPosG = vPos;
        m_kCommanderDirG = vDir;
        UpdateGloabalData();
    }

    public void SetCammanderPosAndDir(Vector3 kPos, Vector3 kDir)
    {
        m_kCommanderPosG = kPos;
        m_kCommanderDirG = kDir;
        UpdateGloabalData();
    }

    void UpdateGloabalData()
    {
        //convert local to world for soldires
        m_kQ.SetFromToRotation(Vector3.forward, m_kCommanderDirG);

        // Unit scale keeps offset lengths unchanged.
        m_kMat.SetTRS(m_kCommanderPosG, m_kQ, Vector3.one);

        for (int i = 0; i < m_nPosInUse; i++)
        {
            m_lsSoldirePosG[i] = m_kMat.MultiplyPoint(m_lsSoldirePosL[i]);
        }
    }

    public Vector3 GetPosG(int nIndex)
    {
        // There is no range check, so an index past the list throws.
        return m_lsSoldirePosG[nIndex];
    }
    #endregion

}
