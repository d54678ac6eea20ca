/*
 * Toggles a unit choice in the Battle scene. A press selects the button and writes button_no to
 * the scene manager's setUnitIndex, and a second press resets it to -1. Dragging onto the button
 * only selects it, and pause or game over blocks all input.
 */
using UnityEngine;

public class UnitButton : MonoBehaviour
{
	public int button_no = -1;

	private bool inPointFlg;

	private bool selected_flg;

	private Animator anim;

	private GameObject selected;

	private GameObject cost_check;

	private Battle sceneManager;

	private void Start()
	{
		selected = transform.FindChild("UnitButtonGraphics/Selected").gameObject;
		cost_check = transform.FindChild("UnitButtonGraphics/CostCheck").gameObject;
		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Battle>();
	}

	public void UnitOnPress()
	{
		if (!sceneManager.paused_flg && !sceneManager.game_over_flg)
		{
			if (sceneManager.setUnit && sceneManager.setUnitDirFlg)
			{
				sceneManager.SetUnitSelectModeOnUnitButtonPress();
			}
			ADX2SoundManager.instance.PlaySe("SE_OK");
			// Lets UnitOnRelease play the release animation only after a press or drag-over on
			// this button.
			inPointFlg = true;
			anim.SetTrigger("push");
			if (!selected_flg)
			{
				sceneManager.ResetMenuFlg();
				selected_flg = true;
				selected.SetActive(true);
				sceneManager.setUnitIndex = button_no;
			}
			else
			{
				selected_flg = false;
				selected.SetActive(false);
				sceneManager.setUnitIndex = -1;
			}
		}
	}

	public void UnitOnRelease()
	{
		if (!sceneManager.paused_flg && !sceneManager.game_over_flg && inPointFlg)
		{
			anim.SetTrigger("release");
			inPointFlg = false;
		}
	}

	public void UnitOnDragOver()
	{
		if (!sceneManager.paused_flg && !sceneManager.game_over_flg)
		{
			ADX2SoundManager.instance.PlaySe("SE_OK");
			inPointFlg = true;
			anim.SetTrigger("push");
			if (!selected_flg)
			{
				sceneManager.ResetMenuFlg();
				selected_flg = true;
				selected.SetActive(true);
				sceneManager.setUnitIndex = button_no;
			}
		}
	}

	public void UnitOnDragOut()
	{
		if (!sceneManager.paused_flg && !sceneManager.game_over_flg)
		{
			inPointFlg = false;
			anim.SetTrigger("release");
		}
	}

	public void UnSelect()
	{
		selected_flg = false;
		selected.SetActive(false);
	}

	public void SetUnitBuyStatus(bool can_buy_flg)
	{
		// Buttons showing NoSet are left alone; otherwise the cost overlay and the collider switch
		// together, so an unaffordable button gets no touches.
		if (!transform.FindChild("UnitButtonGraphics/NoSet").gameObject.activeSelf)
		{
			if (can_buy_flg)
			{
				cost_check.SetActive(false);
				gameObject.GetComponent<BoxCollider2D>().enabled = true;
			}
			else
			{
				cost_check.SetActive(true);
				gameObject.GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}

	public void AnimeReleaseEnd()
	{
	}
}
