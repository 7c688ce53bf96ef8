/*
 * Steps an orthographic camera across the centres of a 4 by 4 grid of cells over a 50-unit square
 * and saves a 1024 by 1024 PNG of each view. Pressing P in Update moves to the next cell, column
 * first. LateUpdate sees that the current cell differs from the last one saved and writes the
 * image twice, once from ReadPixels and once through Application.CaptureScreenshot.
 */
using UnityEngine;
using System.Collections;
using System.IO;
using System.Text;
using System.Security.Cryptography;

public class UT_SnapShot : MonoBehaviour
{
    float m_fMaxX = 50.0f;

    const float m_fCamHeight = 20.0f;

    const int m_nParts = 4;
    float m_fPartWidth;
    float m_fHalfPartWidth;

    Vector3[,] m_SnapPos = new Vector3[m_nParts, m_nParts];

    int m_nCurR;
    int m_nCurC = -1;

    int m_nFinishedC = -1;
    int m_nFinishedR = -1;

    Texture2D m_kText2D;

    void Start()
    {
        Screen.SetResolution(1024, 1024, false);
        m_kText2D = new Texture2D(1024, 1024);

        m_fPartWidth = m_fMaxX / m_nParts;
        m_fHalfPartWidth = m_fPartWidth * 0.5f;

        // This is half of a 12.5-unit cell, so at the square 1024x1024 resolution each view spans
        // exactly one cell.
        camera.orthographicSize = ( m_fMaxX/m_nParts/2 );


        for ( int i=0; i<m_nParts; i++ )
        {
            for ( int j=0; j<m_nParts; j++ )
            {
                // The centre of cell (i,j) is x = i*12.5+6.25, z = j*12.5+6.25; for example, (1,2)
                // is (18.75, 20, 31.25).
                m_SnapPos[i,j] = new Vector3( i*m_fPartWidth+m_fHalfPartWidth, m_fCamHeight, j*m_fPartWidth+m_fHalfPartWidth );
            }
        }
    }
    /// <summary>
    /// 开始截屏
    /// </summary>
    /// <param name="strFile"></param>
    /// <returns></returns>
    IEnumerator Snap(string strFile)
    {
        yield return new WaitForSeconds(0.2f);
        saveToPng(strFile);
    }
    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyUp(KeyCode.P) )
        {
            // m_nCurC starts at -1, so the first press selects cell (0,0). After (3,3) the row
            // passes 3, the camera stays where it is, and each further press only logs.
            if (m_nCurC < m_nParts - 1)
            {
                m_nCurC++;
            }
            else
            {
                m_nCurR++;
                m_nCurC = 0;
            }
            if ( m_nCurR >= m_nParts )
            {
                Debug.Log("finished!!!!");
                return;
            }
            camera.transform.position = m_SnapPos[m_nCurR, m_nCurC];
        }
    }

    void saveToPng(string strFile)
    {
        Application.CaptureScreenshot(strFile);

        Debug.Log(strFile);
    }

    void LateUpdate()
    {
        // At start the cell (0,-1) differs from (-1,-1), so a capture also happens on the first
        // frame before any key is pressed.
        if (m_nFinishedC != m_nCurC || m_nFinishedR != m_nCurR)
        {
            // Reads the full 1024 by 1024 area from the current render target into the 1024 square
            // texture.
            m_kText2D.ReadPixels(new Rect(0.0f, 0.0f, 1024, 1024), 0, 0);
            m_kText2D.Apply();
            byte[] bytes = m_kText2D.EncodeToPNG();

            char[] chars = System.Text.Encoding.ASCII.GetChars(bytes);

            StreamWriter writer = new StreamWriter("c:/png/" + m_nCurR + "" + m_nCurC + "_.png");
            writer.BaseStream.Write(bytes, 0, bytes.Length);
            writer.Close();

            saveToPng("c:/png/" + m_nCurR + "" + m_nCurC + ".png");

            m_nFinishedC = m_nCurC;
            m_nFinishedR = m_nCurR;

        }
    }
}
