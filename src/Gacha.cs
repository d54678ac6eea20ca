/*
 * Runs the gacha screen. GachaStart lists the indices in ListUnlock that are still false, takes 10
 * BoueiPoint and saves, then drops a ball carrying one of those indices chosen at random. The
 * index is split into an item or a unit, with items first. OpenGacha receives that ball, unlocks
 * and saves its entry, and shows the entry's name and caption. OpenGachaEnd closes that view and
 * clears gacha_now_flg. The point label is refreshed in Awake and in OpenGachaEnd, not right after
 * a draw.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gacha scene manager. A draw takes 10 BoueiPoint and drops a ball holding one locked unit or
/// item; when the ball opens, that entry is unlocked.
/// </summary>
public class Gacha : MonoBehaviour {
	public bool paused_flg = false;						// ポーズ
	public bool gacha_now_flg = false;					// 抽選中
	public GameObject pauseBG;

	public GameObject unitHelp;
	public GameObject gachaBall;
	public GameObject gachaTop;
	public UILabel pointLabel;

	void Awake () {

		ApplicationManager.instance.SetGameWindowSize();

		PointDisp();

		// フェードイン
		ApplicationManager.instance.FadeIn();
	}

	private void PointDisp(){
		pointLabel.text = ""+ApplicationManager.instance.BoueiPoint;
	}

	public void GachaStart(){
		// まだ解放されていないもの
		List<int> lockList = new List<int>();
		for (int i=0;i<ApplicationManager.instance.ListUnlock.Count;i++) {
			if (!ApplicationManager.instance.ListUnlock[i]) lockList.Add(i);
		}

		// Too few points, or nothing left to unlock, plays the cancel sound and spends nothing.
		if (ApplicationManager.instance.BoueiPoint < 10 || lockList.Count == 0) {
			ADX2SoundManager.instance.PlaySe("SE_CANCEL");
			return;
		}

		ApplicationManager.instance.BoueiPoint -= 10;
		// The points are saved as spent before the ball exists; the unlock is saved later, in
		// OpenGacha.
		ApplicationManager.instance.DataSave();

		// The upper bound of the integer Range is exclusive, so every index in the locked list can
		// be picked.
		int unlockID = lockList[Random.Range(0,lockList.Count)];
		int itemCount = ApplicationManager.instance.ListItemData.Count;

		GameObject ball = (GameObject)Instantiate(gachaBall,gachaTop.transform.position,Quaternion.identity);
		GachaBall ballScript = ball.GetComponent<GachaBall>();
		ballScript.UnlockID = unlockID;
		// With 4 items, index 2 becomes item 2 and index 6 becomes unit 2.
		if (unlockID < itemCount) {
			ballScript.ItemID = unlockID;
		}
		else {
			ballScript.UnitID = unlockID - itemCount;
		}

		gacha_now_flg = true;
	}

	public void OpenGacha(GameObject ball){
		GachaBall ballScript = ball.GetComponent<GachaBall>();

		ApplicationManager.instance.ListUnlock[ballScript.UnlockID] = true;
		ApplicationManager.instance.DataSave();

		string name;
		string caption;
		if (ballScript.ItemID >= 0) {
			name = ApplicationManager.instance.ListItemData[ballScript.ItemID].Name;
			caption = ApplicationManager.instance.ListItemData[ballScript.ItemID].Caption;
		}
		else {
			name = ApplicationManager.instance.ListUnitData[ballScript.UnitID].Name;
			caption = ApplicationManager.instance.ListUnitData[ballScript.UnitID].Caption;
		}
		unitHelp.transform.FindChild("ButtonUnitHelp/UnitButtonGraphics/UnitName").GetComponent<UILabel>().text = name;
		// The same black colour tags and <br> replacement as the deck editor's help.
		unitHelp.transform.FindChild("ButtonUnitHelp/UnitButtonGraphics/UnitText").GetComponent<UILabel>().text = "[000000]"+caption.Replace("<br>","\n")+"[-]";

		unitHelp.SetActive(true);
		pauseBG.SetActive(true);
		// paused_flg stays set until OpenGachaEnd clears it.
		paused_flg = true;
	}

	public void OpenGachaEnd(){
		unitHelp.SetActive(false);
		pauseBG.SetActive(false);
		paused_flg = false;
		gacha_now_flg = false;

		PointDisp();
	}
}
