using UnityEngine;

namespace FBScoreSystem
{
	/// <summary>
	/// A user's picture; null until retrieved.
	/// </summary>
	public class ProfileImage
	{
		public Texture texture;
		
		public static Texture blankProfile
		{
			get { return GameUtility.LoadUpdate("Utilities/Textures/blankProfile", typeof(Texture)) as Texture; }
		}
	}
}
