// Stand-in for the GameAnalytics SDK sample's GA_ExampleHighScore (score and game-over state only).
using UnityEngine;

public static class GA_ExampleHighScore
{
	public static int score;
	public static bool isGameOver;

	public static void AddScore(int pPoints, string pTargetName, Vector3 pPosition)
	{
		score += pPoints;
	}

	public static void GameOver(Vector3 pPosition)
	{
		isGameOver = true;
	}
}
