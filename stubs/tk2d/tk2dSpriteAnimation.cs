// Stand-in for 2D Toolkit's tk2dSpriteAnimation: a library asset of clips.
using System.Collections.Generic;

public class tk2dSpriteAnimation : UnityEngine.Object
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// Clips made up by name when the asset is a placeholder with no clips of its own.
	private List<tk2dSpriteAnimationClip> mPlaceholders;

	public tk2dSpriteAnimationClip GetClipByName(string pName)
	{
		if (clips != null && clips.Length > 0)
		{
			foreach (tk2dSpriteAnimationClip clip in clips)
				if (clip != null && clip.name == pName)
					return clip;
			return null;
		}
		if (mPlaceholders == null)
			mPlaceholders = new List<tk2dSpriteAnimationClip>();
		tk2dSpriteAnimationClip made = mPlaceholders.Find(c => c.name == pName);
		if (made == null)
		{
			made = tk2dSpriteAnimationClip.Placeholder(pName);
			mPlaceholders.Add(made);
		}
		return made;
	}
}
