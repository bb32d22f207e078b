/*
 * Enumerates click, double-click, hover, press, activate and select events, the last four with
 * true and false variants.
 */
using UnityEngine;

namespace AnimationOrTween
{
	/// <summary>
	/// Event trigger conditions.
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
