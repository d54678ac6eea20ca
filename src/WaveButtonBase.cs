/*
 * Runs the buttons of the wave editing scene. OnPress takes the shared NowProcessButton lock and
 * starts the push and release animations. AnimeReleaseEnd frees the lock and calls the Wave scene
 * manager according to button_id, to move between waves, add or copy a wave, open menus, or save
 * and return to Title.
 */
using UnityEngine;

public class WaveButtonBase : MonoBehaviour
{
	public string button_id = string.Empty;

	/// <summary>
	/// When set, the button still responds while the Wave scene is paused.
	/// </summary>
	public bool pause_flg;

	public bool active_flg = true;

	public GameObject target_menu;

	private Animator anim;

	private Wave sceneManager;

	private void Awake()
	{
		anim = GetComponent<Animator>();
		sceneManager = GameObject.Find("SceneManager").GetComponent<Wave>();
	}

	public void SetButtonActive(bool isActive)
	{
		UI2DSprite bgSprite = transform.Find("UnitButtonGraphics/BG").gameObject.GetComponent<UI2DSprite>();
		UILabel titleLabel = transform.Find("UnitButtonGraphics/ButtonTitle").gameObject.GetComponent<UILabel>();
		active_flg = isActive;
		if (active_flg)
		{
			bgSprite.alpha = 1f;
			titleLabel.alpha = 1f;
		}
		else
		{
			bgSprite.alpha = 0.5f;
			titleLabel.alpha = 0.5f;
		}
	}

	public void OnPress(bool isPressed)
	{
		if (ApplicationManager.instance.SceneChangeStartFlg || (!pause_flg && sceneManager.paused_flg) || !active_flg)
		{
			return;
		}
		if (isPressed)
		{
			if (ApplicationManager.instance.NowProcessButton == null)
			{
				ApplicationManager.instance.NowProcessButton = gameObject;
				ADX2SoundManager.instance.PlaySe("SE_OK");
				anim.SetTrigger("push");
			}
		}
		else if (ApplicationManager.instance.NowProcessButton == gameObject)
		{
			anim.SetTrigger("release");
		}
	}

	public void AnimeReleaseEnd()
	{
		if (!ApplicationManager.instance.SceneChangeStartFlg && active_flg)
		{
			ApplicationManager.instance.NowProcessButton = null;
			switch (button_id)
			{
			case "WaveUP":
				sceneManager.WaveChange(-1);
				break;
			case "WaveDOWN":
				sceneManager.WaveChange(1);
				break;
			case "WaveDelete":
				sceneManager.WaveDelete();
				break;
			case "WaveAdd":
				sceneManager.WaveAdd(false);
				break;
			case "WaveCopy":
				sceneManager.WaveAdd(true);
				break;
			case "MenuOpen":
				sceneManager.SetMenu(target_menu, true);
				break;
			case "MenuClose":
				sceneManager.SetMenu(target_menu, false);
				break;
			case "UnitHelpClose":
				sceneManager.SetUnitHelp(false, null);
				break;
			// The stage is saved before the scene change starts, while CancelOK leaves without
			// saving.
			case "SaveOK":
				sceneManager.StageSave();
				ApplicationManager.instance.SceneChange("Title");
				break;
			case "CancelOK":
				ApplicationManager.instance.SceneChange("Title");
				break;
			}
		}
	}
}
