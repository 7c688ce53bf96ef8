/*
 * Samples terrain heights on a 61 by 61 grid of points over a 50-unit square, then writes the grid
 * out as four Wavefront OBJ meshes, one for each chunk of a 2 by 2 split. Releasing D runs
 * initVertices, hitTest and divide in that order, and all three share the m_kVertices buffer. The
 * first lays the points out at ray height, the second drops each point onto the collider below it,
 * and the third exports each chunk's 31 by 31 slice with texture coordinates and quad faces.
 */
using UnityEngine;
using System.IO;

public class DividTerrain : MonoBehaviour 
{
    /// <summary>
    /// 用于切分的顶点数量
    /// </summary>
    const int m_nDividPoints = 61;
    /// <summary>
    /// 用于切分的单元格数量
    /// </summary>
    const int m_nDividCells = 60;
    /// <summary>
    /// 地形的宽度
    /// </summary>
    float m_fTerrainWidth = 50;
    /// <summary>
    /// 射线的高度
    /// </summary>
    float m_fRayHeight = 100;

    /// <summary>
    /// 坐标的缓存
    /// </summary>
    Vector3[] m_kVertices = new Vector3[61*61];

    /// <summary>
    /// 切分的份数（一份代表一块地形）
    /// </summary>
    const int m_nParts = 2;

    // Use this for initialization
    void Start()
    {
    
    }

    // Update is called once per frame
    void Update()
    {
        if ( Input.GetKeyUp(KeyCode.D) )
        {
            // Positions are reset before every raycast pass because hitTest overwrites each y with
            // the hit height, and the rays must start again from m_fRayHeight.
            initVertices();
            hitTest();
            divide();
        }
    }

    /// <summary>
    /// 初始化顶点坐标
    /// </summary>
    void initVertices()
    {
        // Spacing is 50/60, about 0.833 units, so point (row 60, col 60) lands at x = z = 50. The
        // index is row*61+col, with x following columns and z following rows.
        float fDistance = m_fTerrainWidth/m_nDividCells;
        for ( int rows=0; rows<m_nDividPoints; rows++ )
        {
            for ( int cols=0; cols<m_nDividPoints; cols++ )
            {
                m_kVertices[rows*m_nDividPoints+cols] = new Vector3( cols*fDistance, m_fRayHeight, rows*fDistance );
            }
        }
    }
    /// <summary>
    /// 射线检测
    /// </summary>
    void hitTest()
    {
        for ( int i=0; i<m_kVertices.Length; i++ )
        {
            Ray ray = new Ray( m_kVertices[i], Vector3.down );
            RaycastHit hitInfo;
            // Each ray starts at y = 100 and reaches 1000 units down; a point with nothing below
            // it gets height 0.
            if ( Physics.Raycast(ray, out hitInfo, 1000.0f) )
            {
                m_kVertices[i].y = hitInfo.point.y;
            }
            else
            {
                m_kVertices[i].y = 0;
            }
            Debug.DrawLine( ray.origin, hitInfo.point );
        }
    }
    /// <summary>
    /// 切分地形，每块地形一个mesh
    /// </summary>
    void divide()
    {
        for ( int i=0; i<m_nParts; i++ )
        {
            for ( int j=0; j<m_nParts; j++ )
            {

				getChunkVetices(i,j);

                
            }
        }
    }
    /// <summary>
    /// 获取地形块坐标集合
    /// </summary>
    /// <param name="nChunkRow"></param>
    /// <param name="nChunkColum"></param>
	void getChunkVetices(int nChunkRow, int nChunkColum)
	{
		Debug.Log("getChunkVertices: " + nChunkRow +"," + nChunkColum);

        int nStartRow, nStartColum;
        int nEndRow, nEndColum;

        // A chunk has 31 points per side, which is 30 cells. Two chunks per side cover all 60
        // cells, and the border row and column 30 is written into both neighbouring chunks.
        int nOffsetX = 31;

        int nDividCells = nOffsetX - 1; // 每个地块的单元格数量

		// For example, chunk (1,0) covers rows 30..60 and columns 0..30 inclusive.
		nStartRow= nChunkRow * nDividCells;
        nEndRow = nStartRow+nDividCells;

		nStartColum= nChunkColum * nDividCells;
        nEndColum = nStartColum + nDividCells;

		Debug.Log(nStartRow + ", " + nEndRow + ", " + nStartColum + ", " + nEndColum);

		string str = string.Empty;

		for ( int i=nStartRow; i<=nEndRow; i++ )
		{
			for ( int j=nStartColum; j<=nEndColum; j++ )
			{
				Vector3 v = m_kVertices[i*m_nDividPoints+j];
				str += "v " + v.x + " " + v.y + " " + v.z+"\n";
			}
		}

        for (int i = nStartRow; i <= nEndRow; i++)
        {
            for (int j = nStartColum; j <= nEndColum; j++)
            {
                Vector2 v = new Vector2();
                // Texture coordinates use the grid-wide row and column divided by 30, so chunk 0
                // spans 0..1 along an axis and chunk 1 spans 1..2.
                v.x = (float)(j) / (nOffsetX - 1);
                v.y = (float)(i) / (nOffsetX - 1);
                str += "vt " + v.x + " " + v.y + "\n";
            }
        }


        for (int i = 0; i < nDividCells; i++)
        {
            for (int j = 0; j < nDividCells; j++)
            {
                // OBJ indices count from 1 within this file's 31*31 vertices. Cell (0,0) gives the
                // quad 1, 32, 33, 2 (this row, next row, next row one column on, this row one
                // column on), and each corner reuses its vertex index as its vt index.
                int nIndex1 = i * nOffsetX + j + 1;
                int nIndex2 = (i + 1) * nOffsetX + j + 1;
                int nIndex3 = (i + 1) * nOffsetX + (j+1) + 1;
                int nIndex4 = i * nOffsetX + (j + 1) + 1;
                str += "f " + nIndex1 + "/" + nIndex1 + " " + nIndex2 + "/" + nIndex2 + " " + nIndex3 + "/" + nIndex3 + " " + nIndex4 + "/" + nIndex4 + "\n";

            }
        }


		str += "\n";

        // The file name is the chunk row followed by the column, so chunk (0,1) is written as
        // 01.obj.
        StreamWriter writer = new StreamWriter("c:/obj/" + nChunkRow.ToString() + nChunkColum.ToString()+".obj");
		writer.Write(str);
		writer.Close();


	}
}
