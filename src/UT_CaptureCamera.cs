/*
 * Renders the UI camera into an off-screen 960 by 640 texture and returns, as PNG bytes, the
 * rectangle covered by a given transform. GetRect turns the transform's accumulated scale and
 * relative position into pixel coordinates. Setting capture writes one such image of this object
 * to disk on the next Update.
 */
using System.IO;


using UnityEngine;



/// <summary>
/// 载入渲染窗体截屏相关
/// </summary>
public class UT_CaptureCamera : MonoBehaviour
{
    Camera cam;
	public bool capture;
	
	Vector3 halfscreen = new Vector3(480, 320, 0);

	void Awake()
	{
		cam = Game.Instance().UiCamera.camera;
	}

	Rect GetRect(Transform trans, Vector2 size)
	{
		Transform p = trans.parent;
		Vector3 parentScale = Vector3.one;
		Vector3 transScale = new Vector3(size.x, size.y, 1);
		// Multiplies the local scales of every ancestor up to, but not including, the UIRoot.
		for(; p != null && p.GetComponent<UIRoot>() == null; p = p.parent)
		{
			parentScale = Vector3.Scale(parentScale, p.localScale);
		}
		
		parentScale = Vector3.Scale(parentScale, transScale);
		Vector3 center = Utility.CalcRelationPostion(p, trans);
		
		// Dividing by orthographicSize and adding half of 960x640 turns the centred UI-space
		// position into a pixel offset from the texture corner.
		Vector3 minPos = (center - parentScale / 2) / cam.orthographicSize + halfscreen;
		Vector3 maxPos = (center + parentScale / 2) / cam.orthographicSize + halfscreen;
		Vector3 halfsize = maxPos - minPos;

		Rect rect = new Rect(minPos.x, minPos.y, halfsize.x, halfsize.y);
		return rect;
	}

	void Update()
	{
        if (capture)
        {
            capture = false;
            File.WriteAllBytes("E:/test.png", CaptureCamera(transform));
        }

	}


    public byte[] CaptureCamera(Transform trans)
    {
        return CaptureCamera(trans, new Vector2(trans.localScale.x,trans.localScale.y));
    }


    public byte[] CaptureCamera(Transform trans, Vector2 size)
    {
		Rect rect = GetRect(trans, size);
	    RenderTexture rt = new RenderTexture(960, 640, 0);
	    cam.targetTexture = rt;
	    cam.Render();
	    RenderTexture.active = rt;
	
	    Texture2D screenShot = new Texture2D((int)rect.width, (int)rect.height, TextureFormat.RGB24, false);
	    screenShot.ReadPixels(rect, 0, 0);
	    screenShot.Apply();
		
	    cam.targetTexture = null;
	    RenderTexture.active = null;
	    GameObject.Destroy(rt);

        byte[] bytes = screenShot.EncodeToPNG();
        GameObject.Destroy(screenShot);
        return bytes;

    }

}
