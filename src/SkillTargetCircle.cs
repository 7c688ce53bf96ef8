/*
 * Switches a target circle between green and red textures and scales it by range. A call with the
 * colour already set returns early, so a new range alone does not rescale it. Range 14 gives a
 * scale of (2.226, 2.226, 0.2226).
 */
using UnityEngine;

public class SkillTargetCircle : MonoBehaviour
{
	public enum Color
	{
		UNKNOWN = -1,
		GREEN,
		RED,

		COUNT
	};

	private Color _lastColor = Color.COUNT;

	private static readonly string[] TEXTURE_NAMES = new string[]
	{
		"Battlefield/SkillTargetCircleGreen",
		"Battlefield/SkillTargetCircleRed"
	};

	private Vector3 scaleNormal = new Vector3(0.159f, 0.159f, 0.0159f);
	
	private Texture[] _textures = new Texture[(int)Color.COUNT];
	public void SetColor(Color color, int range = 14)
	{
		if (color == _lastColor)
		{
			return;
		}
		_lastColor = color;
		
		Texture texture = _textures[(int)color];
		if (texture == null)
		{
			texture = ResourceMgr.LoadTexture(TEXTURE_NAMES[(int)color]);
		}
		
		gameObject.renderer.material.mainTexture = texture;
		transform.localScale = scaleNormal * range;
	}
};
