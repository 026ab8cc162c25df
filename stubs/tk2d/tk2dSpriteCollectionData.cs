// Stand-in for 2D Toolkit's tk2dSpriteCollectionData (a placeholder art asset).
public class tk2dSpriteCollectionData : UnityEngine.Object
{
}
