/*
 * Plays a sprite-sheet animation by moving the material's _MainTex offset one cell every 1/fps
 * seconds. OnEnable scales the texture to one cell and starts either a looping coroutine or one
 * that runs repeat full passes and then removes this component.
 */
using UnityEngine;
using System.Collections;

// Only works on tiled texture

class UVAnim : MonoBehaviour
{
	public int rowNumber;//选择第几行动画
	
	public int colNumber;//选择第几列动画
	
	public int repeat;//动画重复
	
	public int colCount = 4;//X列数
	public int rowCount = 4;//Y行数
	
	public int totalCells = 4;
	public float fps = 24f;

	public bool destroyGameObjectAfterRepeat = false;//1次动画过后销毁
	
	float sizeX;
	
	float sizeY;
	
	IEnumerator anim;
	
	void OnEnable()
	{
		sizeX = 1f / colCount;
		sizeY = 1f / rowCount;
		renderer.material.SetTextureScale("_MainTex", new Vector2(sizeX, sizeY));
		if(repeat >0)
		{
			StartCoroutine(anim = _DoAnim());
		}
		else
		{
			StartCoroutine(anim = _DoAnimNoStop());
		}
		
	}
	
	void OnDisable()
	{
		if(repeat>0)
			StopCoroutine(anim);
		else
			StopCoroutine(anim);
		
	}
	
	IEnumerator _DoAnim()
	{
		var step = new WaitForSeconds(1f / fps);
		int index = 0;
		
		while (repeat > 0)
		{
			SetSpriteAnimation(index);
			
			index++;
			
			// Each finished pass lowers the count, so repeat 2 with totalCells 4 shows eight
			// frames.
			if(index == totalCells)
			{
				index = 0;
				repeat--;
			}
			
			yield return step;
		}
		renderer.material.SetTextureScale("_MainTex", Vector2.zero);
		Destroy(this);
		if(destroyGameObjectAfterRepeat)
		{
			Destroy(gameObject);
		}
	}
	
	IEnumerator _DoAnimNoStop()
	{
		var step = new WaitForSeconds(1f/fps);
		int index = 0;
		while(true)
		{
			// The index is raised before drawing, so with 4 cells the frames run 1, 2, 3, 0.
			index++;
			index = index % totalCells;
			SetSpriteAnimation(index);
			yield return step;
		}
	}
	
	void SetSpriteAnimation(int index)
	{
		int uIndex = index % colCount;//u动画第几个
		int vIndex = index / colCount;//v动画第几个
		
		// V is flipped so that row 0 is at the top of the texture: with 4 rows, row 0 has offset y
		// 0.75.
		Vector2 offset = new Vector2((uIndex + colNumber) * sizeX, 1f - sizeY - (vIndex + rowNumber) * sizeY);
 
		renderer.material.SetTextureOffset("_MainTex", offset);//设置动画
	}
	
}
