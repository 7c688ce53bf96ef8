/*
 * Appends "(Load)" to every child UILabel, inactive ones included, each time Start runs, in the
 * editor as well.
 */
using UnityEngine;

[ExecuteInEditMode]
public class UIInternationalCheck : MonoBehaviour 
{
	void Start () 
	{
		UILabel[] arrLabel = gameObject.GetComponentsInChildren<UILabel>(true);
		foreach(UILabel label in arrLabel)
		{
			label.text += "(Load)";
		}
	}
}
