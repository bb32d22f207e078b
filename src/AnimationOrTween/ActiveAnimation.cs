using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Enum used to specify the currently desired condition.
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Values are signs: -1 reverse, 1 forward, 0 toggles.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
	
	public enum EnableCondition
	{
		DoNothing = 0,
		EnableThenPlay = 1,
	}
	
	public enum DisableCondition
	{
		DoNotDisable = 0,
		DisableAfterForward = 1,
		/// <summary>
		/// Matches the sign of the Direction that finished.
		/// </summary>
		DisableAfterReverse = -1,
	}
}
