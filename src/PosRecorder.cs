/*
 * Logs, at start, one Vector3 initializer line for each grandchild under the children from
 * startIndex onward, with y written as zero, followed by the number of lines logged.
 */
using UnityEngine;
public class PosRecorder : MonoBehaviour
{
	public int startIndex = 0;
	// Use this for initialization
	void Start ()
	{
		string str = string.Empty;
		int count = 0;
		
		for(int i = startIndex; i < this.transform.childCount; ++i)
		{
			Transform trans = transform.GetChild(i);
			for(int j = 0; j < trans.childCount; ++j)
			{
				string tmp = "new Vector3( " + trans.GetChild(j).position.x + "f, .0f, "  +  trans.GetChild(j).position.z + "f),\n";
				str += tmp;
				++count;
			}
		}
		
		Debug.Log(str);
		Debug.Log(count);
	}
}
