// Stand-in for 2D Toolkit's tk2dSprite and tk2dSlicedSprite.
using UnityEngine;

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	public Vector2 dimensions = new Vector2(50, 50);
}
