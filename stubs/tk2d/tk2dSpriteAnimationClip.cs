// Stand-in for 2D Toolkit's tk2dSpriteAnimationClip and tk2dSpriteAnimationFrame.
public class tk2dSpriteAnimationFrame
{
	public bool triggerEvent;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, Once }

	public string name = "";
	public float fps = 30;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public WrapMode wrapMode = WrapMode.Loop;

	public float Duration
	{
		get { return frames.Length / fps; }
	}

	// The stand-in's own: the clip a placeholder library makes up for a name, 8 frames at 10 fps,
	// played once; the walk ("Moving") loops and the attack ("Attacking") has an event on frame 4.
	public static tk2dSpriteAnimationClip Placeholder(string pName)
	{
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = pName;
		clip.fps = 10;
		clip.wrapMode = pName == "Moving" ? WrapMode.Loop : WrapMode.Once;
		clip.frames = new tk2dSpriteAnimationFrame[8];
		for (int i = 0; i < clip.frames.Length; i++)
			clip.frames[i] = new tk2dSpriteAnimationFrame();
		clip.frames[4].triggerEvent = pName == "Attacking";
		return clip;
	}
}
