using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What happens when the tweened object gets disabled.
	/// </summary>

	public enum DisableCondition
	{
		/// <summary>
		/// Nonzero values match Direction's Reverse (-1) and Forward (1).
		/// </summary>
		DisableAfterReverse = -1,
		DoNotDisable = 0,
		DisableAfterForward = 1,
	}
}
