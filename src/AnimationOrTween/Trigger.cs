/*
 * Lists input events (click, hover, press, activate, select, with true and false variants) that
 * can start a tween.
 */
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Animation event type.
	/// </summary>

	public enum Trigger
	{
		OnClick,
		OnHover,
		OnPress,
		OnHoverTrue,
		OnHoverFalse,
		OnPressTrue,
		OnPressFalse,
		OnActivate,
		OnActivateTrue,
		OnActivateFalse,
		OnDoubleClick,
		OnSelect,
		OnSelectTrue,
		OnSelectFalse,
	}
}
