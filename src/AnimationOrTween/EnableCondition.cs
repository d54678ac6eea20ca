using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// What to do with the object after it gets enabled due to a tween event.
	/// </summary>

	public enum EnableCondition
	{
		/// <summary>
		/// DoNothing is zero, so an unset field means do nothing.
		/// </summary>
		DoNothing = 0,
		EnableThenPlay = 1,
		IgnoreDisabledState = 2,
	}
}
