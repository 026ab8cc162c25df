// Stand-in for the Tapsmart (GBoost) ad SDK's callback delegates and enums.
namespace Tapsmart
{
	public delegate void SessionCallback(SessionStartResult pResult);

	public delegate void VoidTypeCallback();

	public enum SessionStartResult
	{
		Success
	}

	// Both naming styles appear in the game's calls.
	public enum IconPosition
	{
		BottomLeft,
		TOP_LEFT
	}
}
