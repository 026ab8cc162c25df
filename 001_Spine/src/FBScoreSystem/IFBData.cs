namespace FBScoreSystem
{
	/// <summary>
	/// Data retrieved from the server, handed to the RetrieveServer callbacks.
	/// </summary>
	public interface IFBData
	{
	}
}
