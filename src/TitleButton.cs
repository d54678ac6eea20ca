/*
 * Runs the title-screen menu buttons. ButtonOnPress and ButtonOnRelease share one gate that blocks
 * a button in several cases: during a scene change, while the button is inactive, while a dialog
 * flag on the Title script is set, or while the button's level is still locked. When the gate
 * passes they fire the push and release animator triggers. AnimeReleaseEnd then acts on button_id:
 * it switches containers under "UI Camera", changes scenes, or opens and closes the dialogs whose
 * Title flags feed that gate. Edit slots are addressed by ApplicationManager.EditStage, and
 * setPassToSlot checks password text before storing it in that slot.
 */
using System.Collections.Generic;
using UnityEngine;

public class TitleButton : MonoBehaviour
{
	public string button_id = string.Empty;

	private Animator anim;

	private UI2DSprite uiBG;

	private UILabel uiLable;

	private Title titleScript;

	/// <summary>
	/// False blocks both press and release; it changes only through SetButtonActive.
	/// </summary>
	private bool active_flg = true;

	private void Awake()
	{
		anim = GetComponent<Animator>();
		// Requires a scene object named TitleScript with a Title component, whose flags decide
		// which buttons respond.
		titleScript = GameObject.Find("TitleScript").GetComponent<Title>();
	}

	/// <summary>
	/// A disabled button is drawn at half alpha on its background and label and at full alpha when
	/// enabled, and the state is kept for the press gate.
	/// </summary>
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

	public void ButtonOnPress()
	{
		if (ApplicationManager.instance.SceneChangeStartFlg || !active_flg || (titleScript.copyright_flg && button_id != "CopyrightBack") || (titleScript.unlock_flg && button_id != "UnlockBack" && button_id != "PassInputBack" && button_id != "PassOutputBack" && button_id != "PassCopy" && button_id != "PassPaste" && button_id != "PassRead") || (titleScript.cancel_flg && button_id != "QuitNo" && button_id != "QuitOK") || (button_id == "Level2" && ApplicationManager.instance.LevelUnlock < 1) || (button_id == "Level3" && ApplicationManager.instance.LevelUnlock < 3) || (button_id == "StageEdit" && ApplicationManager.instance.LevelUnlock < 5))
		{
			return;
		}
		// The sound toggle acts on press: SoundOnFlg flips between 0 and 1, the label and sound
		// manager follow, and the setting is saved at once.
		if (button_id == "Sound")
		{
			UILabel soundLabel = GameObject.Find("ButtonTitleSound").GetComponent<UILabel>();
			if (ApplicationManager.instance.SoundOnFlg == 0)
			{
				soundLabel.text = "Sound:ON";
				ApplicationManager.instance.SoundOnFlg = 1;
			}
			else
			{
				soundLabel.text = "Sound:OFF";
				ApplicationManager.instance.SoundOnFlg = 0;
			}
			ADX2SoundManager.instance.SeOnOff(ApplicationManager.instance.SoundOnFlg);
			ApplicationManager.instance.DataSave();
		}
		ADX2SoundManager.instance.PlaySe("SE_OK");
		anim.SetTrigger("push");
	}

	public void ButtonOnRelease()
	{
		// Only a button that passed the press gate reaches the release animation that leads to
		// AnimeReleaseEnd.
		if (!ApplicationManager.instance.SceneChangeStartFlg && active_flg && ((!titleScript.copyright_flg || button_id == "CopyrightBack") && (!titleScript.unlock_flg || (button_id == "UnlockBack" || button_id == "PassInputBack" || button_id == "PassOutputBack" || button_id == "PassCopy" || button_id == "PassPaste" || button_id == "PassRead")) && (!titleScript.cancel_flg || (button_id == "QuitNo" || button_id == "QuitOK")) && (button_id != "Level2" || ApplicationManager.instance.LevelUnlock >= 1) && (button_id != "Level3" || ApplicationManager.instance.LevelUnlock >= 3) && (button_id != "StageEdit" || ApplicationManager.instance.LevelUnlock >= 5)))
		{
			anim.SetTrigger("release");
		}
	}

	/// <summary>
	/// Container names used here must match the scene hierarchy under UI Camera; each menu case
	/// hides one container and shows another.
	/// </summary>
	public void AnimeReleaseEnd()
	{
		switch (button_id)
		{
		case "Start":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("TitleMenuContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("StageMenuContainer").gameObject.SetActive(true);
			break;
		}
		case "TitleBack":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("StageMenuContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("SlotMenuContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("TitleMenuContainer").gameObject.SetActive(true);
			break;
		}
		case "Level1":
		case "Level2":
		case "Level3":
			// The stage number comes from the id suffix, so "Level3" gives PlayStage 3; its data
			// loads before the Battle scene change starts.
			ApplicationManager.instance.editFlg = false;
			ApplicationManager.instance.InterstitialFlg = true;
			ApplicationManager.instance.RequestInterstitial();
			ApplicationManager.instance.PlayStage = int.Parse(button_id.Replace("Level", string.Empty));
			ApplicationManager.instance.LoadStageData(ApplicationManager.instance.PlayStage);
			ApplicationManager.instance.SceneChange("Battle");
			break;
		case "Edit":
			ApplicationManager.instance.SceneChange("Edit");
			break;
		case "Gacha":
			ApplicationManager.instance.SceneChange("Gacha");
			break;
		case "Help":
			ApplicationManager.instance.SceneChange("Help");
			break;
		case "EditHelp":
			ApplicationManager.instance.EditStage = -1;
			ApplicationManager.instance.editFlg = true;
			ApplicationManager.instance.SceneChange("HelpWave");
			break;
		// Each dialog shows its container over PauseBG and sets a Title flag that limits presses
		// to its own buttons until a back case clears it.
		case "Copyright":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("CopyrightContainer").gameObject.SetActive(true);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(true);
			titleScript.copyright_flg = true;
			break;
		}
		case "CopyrightBack":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("CopyrightContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(false);
			titleScript.copyright_flg = false;
			break;
		}
		case "UnlockBack":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("UnlockContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(false);
			titleScript.unlock_flg = false;
			break;
		}
		case "QuitNo":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("CancelMenuContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(false);
			titleScript.cancel_flg = false;
			break;
		}
		case "QuitOK":
			// One confirmation dialog serves two uses: with slot_flg unset QuitOK quits the
			// application, and after SlotReset has set slot_flg it clears the current slot.
			if (!titleScript.slot_flg)
			{
				Application.Quit();
				break;
			}
			{
				// The slot is emptied (status 0, empty data) and saved, then both flags drop so
				// the next QuitOK quits again.
				int editStage = ApplicationManager.instance.EditStage;
				ApplicationManager.instance.ListSlotStatus[editStage] = 0;
				ApplicationManager.instance.ListSlotData[editStage] = string.Empty;
				ApplicationManager.instance.DataSave();
				titleScript.setSlotStatus();
				GameObject uiCamera = GameObject.Find("UI Camera");
				uiCamera.transform.FindChild("CancelMenuContainer").gameObject.SetActive(false);
				uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(false);
				titleScript.cancel_flg = false;
				titleScript.slot_flg = false;
				break;
			}
		case "StageEdit":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("TitleMenuContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("SlotMenuContainer").gameObject.SetActive(true);
			break;
		}
		case "Slot1":
		case "Slot2":
		case "Slot3":
		{
			// Slot ids map to zero-based indices, so "Slot1" gives EditStage 0 and "Slot3" gives
			// 2; later slot actions index ListSlotStatus and ListSlotData with it.
			ApplicationManager.instance.EditStage = int.Parse(button_id.Replace("Slot", string.Empty)) - 1;
			titleScript.setSlotStatus();
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("SlotMenuContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("EditMenuContainer").gameObject.SetActive(true);
			break;
		}
		case "SlotBack":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("SlotMenuContainer").gameObject.SetActive(true);
			uiCamera.transform.FindChild("EditMenuContainer").gameObject.SetActive(false);
			break;
		}
		case "SlotEdit":
			ApplicationManager.instance.editFlg = true;
			ApplicationManager.instance.SceneChange("Wave");
			break;
		case "SlotPlay":
			ApplicationManager.instance.editFlg = true;
			ApplicationManager.instance.InterstitialFlg = true;
			ApplicationManager.instance.RequestInterstitial();
			ApplicationManager.instance.SetSlotData(ApplicationManager.instance.EditStage);
			ApplicationManager.instance.PlayStage = 3;
			ApplicationManager.instance.SceneChange("Battle");
			break;
		case "SlotReset":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			// The label shows the slot number one-based, so EditStage 0 reads as slot 1.
			uiCamera.transform.FindChild("CancelMenuContainer/MenuLabel").GetComponent<UILabel>().text = "スロット" + (ApplicationManager.instance.EditStage + 1) + "を初期化します。";
			uiCamera.transform.FindChild("CancelMenuContainer").gameObject.SetActive(true);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(true);
			titleScript.cancel_flg = true;
			titleScript.slot_flg = true;
			break;
		}
		case "SlotOutput":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("PassOutputContainer/PasswordLabel").GetComponent<UIInput>().value = ApplicationManager.instance.ListSlotData[ApplicationManager.instance.EditStage];
			uiCamera.transform.FindChild("PassOutputContainer").gameObject.SetActive(true);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(true);
			titleScript.unlock_flg = true;
			break;
		}
		case "PassCopy":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("PassOutputContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(false);
			titleScript.unlock_flg = false;
			UniPasteBoard.SetClipBoardString(uiCamera.transform.FindChild("PassOutputContainer/PasswordLabel").GetComponent<UILabel>().text);
			break;
		}
		case "PassOutputBack":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("PassOutputContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(false);
			titleScript.unlock_flg = false;
			break;
		}
		case "SlotInput":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			// The field starts empty, so PassRead sees only what is typed or pasted now.
			uiCamera.transform.FindChild("PassInputContainer/PasswordLabel").GetComponent<UIInput>().value = string.Empty;
			uiCamera.transform.FindChild("PassInputContainer").gameObject.SetActive(true);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(true);
			titleScript.unlock_flg = true;
			break;
		}
		case "PassPaste":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("PassInputContainer/PasswordLabel").GetComponent<UIInput>().value = UniPasteBoard.GetClipBoardString();
			break;
		}
		case "PassRead":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			// A valid password is written to the slot inside setPassToSlot and closes the dialog;
			// otherwise the cancel sound plays and the dialog stays open.
			if (setPassToSlot(uiCamera.transform.FindChild("PassInputContainer/PasswordLabel").GetComponent<UILabel>().text))
			{
				uiCamera.transform.FindChild("PassInputContainer").gameObject.SetActive(false);
				uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(false);
				titleScript.unlock_flg = false;
			}
			else
			{
				ADX2SoundManager.instance.PlaySe("SE_CANCEL");
			}
			break;
		}
		case "PassInputBack":
		{
			GameObject uiCamera = GameObject.Find("UI Camera");
			uiCamera.transform.FindChild("PassInputContainer").gameObject.SetActive(false);
			uiCamera.transform.FindChild("PauseBG").gameObject.SetActive(false);
			titleScript.unlock_flg = false;
			break;
		}
		case "DebugReset":
			break;
		}
	}

	/// <summary>
	/// Returns false, leaving the slot untouched, when any check fails; on success it stores the
	/// text, marks the slot used, saves and refreshes the slot display.
	/// </summary>
	private bool setPassToSlot(string passText)
	{
		string dataStr = "Z1rc4532Tb6io9jegDOqRUIJnVQ8sACxwNtazfKYBMGHdvmLFElk0h7PypuXWS";
		// Trimmed text with line breaks removed is both decoded and saved.
		passText = passText.Trim();
		passText = passText.Replace("\r", string.Empty);
		passText = passText.Replace("\n", string.Empty);
		// UnzipString yields "err" for undecodable text, which rejects it at once.
		string detailStr = ApplicationManager.instance.UnzipString(passText);
		if (detailStr == "err")
		{
			return false;
		}
		// Text before the first '@' is skipped, and the remaining tokens are grouped in threes, so
		// a, b, c, d, e, f become "@a@b@c" and "@d@e@f"; a final group of fewer than three is
		// never added.
		string[] dataArray = detailStr.Split('@');
		List<string> waveStrings = new List<string>();
		int loopCount = 0;
		string waveSetText = string.Empty;
		for (int i = 1; i < dataArray.Length; i++)
		{
			waveSetText = waveSetText + "@" + dataArray[i];
			loopCount++;
			if (loopCount == 3)
			{
				loopCount = 0;
				waveStrings.Add(waveSetText);
				waveSetText = string.Empty;
			}
		}
		for (int j = 0; j < waveStrings.Count; j++)
		{
			string[] waveSet = waveStrings[j].Split('@');
			for (int k = 1; k < waveSet.Length; k++)
			{
				for (int l = 0; l < waveSet[k].Length / 2; l++)
				{
					int code = 0;
					// Each pair of characters forms a number from the positions of its characters
					// in dataStr, first times 62 plus second, so positions 3 and 19 give 205.
					code += dataStr.IndexOf(waveSet[k].Substring(l * 2, 1)) * 62;
					code += dataStr.IndexOf(waveSet[k].Substring(l * 2 + 1, 1));
					if (dataStr.IndexOf(waveSet[k].Substring(l * 2 + 1, 1)) < 0)
					{
						return false;
					}
					// The number packs id * 200 + count, so 205 gives id 1, count 5; a remainder
					// of 0 means count 200 on the previous id, so 400 gives id 1, count 200, which
					// the limit of 50 then rejects.
					int enemyId = code / 200;
					int enemyCount = code % 200;
					if (enemyCount == 0)
					{
						enemyId--;
						enemyCount = 200;
					}
					// A first character missing from the alphabet gives IndexOf -1, which drives the
					// value negative and fails these range checks; a missing second one is refused above.
					if (enemyId < 0 || enemyId > 18)
					{
						return false;
					}
					if (enemyCount <= 0)
					{
						return false;
					}
					// Ids 16 to 18 allow at most 5; every other accepted id allows up to 50.
					if (enemyId >= 16 && enemyCount > 5)
					{
						return false;
					}
					if (enemyCount > 50)
					{
						return false;
					}
				}
			}
		}
		// The slot changes only after every pair passes, into the index already chosen by a Slot
		// button.
		int editStage = ApplicationManager.instance.EditStage;
		ApplicationManager.instance.ListSlotStatus[editStage] = 1;
		ApplicationManager.instance.ListSlotData[editStage] = passText;
		ApplicationManager.instance.DataSave();
		titleScript.setSlotStatus();
		return true;
	}
}
