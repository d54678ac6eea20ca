using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Animation event type -- forward (playing the tween in the forward direction), reverse (playing it in the opposite direction), or toggle (alternate between the two each time it's activated).
	/// </summary>

	public enum Direction
	{
		/// <summary>
		/// Forward and Reverse are opposite signs around Toggle; keep these values.
		/// </summary>
		Reverse = -1,
		Toggle = 0,
		Forward = 1,
	}
}
