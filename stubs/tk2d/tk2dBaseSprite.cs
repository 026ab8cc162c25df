// Stand-in for 2D Toolkit's tk2dBaseSprite and tk2dSpriteDefinition (sprite state only, nothing is drawn).
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
}

public class tk2dBaseSprite : MonoBehaviour
{
	// The stand-in's own: the current sprite's name, set by SetSprite(string) or by a prefab.
	public string spriteName;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public bool FlipX
	{
		get { return scale.x < 0; }
		set { scale.x = Mathf.Abs(scale.x) * (value ? -1 : 1); }
	}

	public void SetSprite(string pName)
	{
		spriteName = pName;
	}

	// Sprite ids are not kept: nothing reads them.
	public void SetSprite(int pId)
	{
	}

	public tk2dSpriteDefinition GetCurrentSpriteDef()
	{
		return new tk2dSpriteDefinition { name = spriteName };
	}
}
