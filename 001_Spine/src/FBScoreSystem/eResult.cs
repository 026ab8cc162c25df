/*
 * Outcome enum of Success, Failed or Unknown in the FBScoreSystem namespace.
 */
using UnityEngine;

namespace FBScoreSystem
{
	public enum eResult
	{
		Success, Failed, Unknown
	}
}
