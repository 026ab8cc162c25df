namespace tk2dRuntime
{
	/// <summary>
	/// Used to allow SpriteCollections to force build. 
	/// Necessary for platforms/builds that can't rebuild the game.
	/// </summary>
	public interface ISpriteCollectionForceBuild
	{
		/// <summary>
		/// Return true to force rebuilding the SpriteCollection.
		/// True means that the renderer/mesh uses the atlas from spriteCollection.
		/// </summary>
		bool UsesSpriteCollection(tk2dSpriteCollectionData spriteCollection);
		
		/// <summary>
		/// Rebuilds sprite collection data at runtime where the editor cannot.
		/// </summary>
		void ForceBuild();
	}
}
