using UnityEngine;
using System.Collections.Generic;
using GoogleMobileAds.Api;
using System.IO;
using ICSharpCode.SharpZipLib.Zip;
using ICSharpCode.SharpZipLib.GZip;
using ICSharpCode.SharpZipLib.BZip2;
using System.Text;
using System;
using UnityEngine.SceneManagement;

public class ApplicationManager :MonoBehaviour
{
	public static ApplicationManager instance = null;
	//カメラのサイズを調整するため
	float screenWidth = -1;
	float screenHeight = -1;
	float cameraWidth = -1;
	private Camera _backgroundCamera;
	private Color32 backgroundColor = Color.black;
	//シーン管理
	private string SceneName;
	//インタースティシャル広告実行したかどうか
	public bool InterstitialFlg = false;
	//ＡＤＭＯＢ
	private BannerView bannerView;			//	バナー広告
	private InterstitialAd interstitial;	//	インタースティシャル広告
	//ポイント
	public int BoueiPoint;
	//ユニットユーザーデータ
	public List<UnitData> ListUnitData = new List<UnitData> ();
	//アイテムユーザーデータ
	public List<ItemData> ListItemData = new List<ItemData> ();
	//敵ユーザーデータ
	public List<EnemyData> ListEnemyData = new List<EnemyData> ();
	//ステージデータリスト
	public List<StageData> ListStageData = new List<StageData> ();
	//ユーザーのデッキ
	public List<int> ListUserDeck = new List<int> ();
	//ユーザーのデッキのアイテム
	public List<int> ListUserDeckItem = new List<int> ();
	//アンロックフラグ
	public List<bool> ListUnlock = new List<bool> ();
	//ユーザー設定
	public int SoundOnFlg = 1;
	//ユーザースロット情報
	public List<int> ListSlotStatus = new List<int> ();
	public List<string> ListSlotData = new List<string> ();

	// ゲーム中であるステージ
	public GameObject NowProcessButton;
	public int PlayStage = -1;// play 0-2 edit -1
	public int EditStage = -1;// play 0-3 edit 0-3
	public int LevelUnlock = 0;// campain level
	// 編集モードのフラグ
	public bool editFlg = false;
	//シーン切り替えフラグ
	public bool SceneChangeStartFlg = false;
	
	void Awake ()
	{
		if (!GameObject.Find ("Init")) {
			SceneManager.LoadScene ("Init");
		}
		instance = this;
		DontDestroyOnLoad (gameObject);
		Debug.Log ("=== Application Startup ===");
		//FPS
		QualitySettings.vSyncCount = 0;  // VSyncをオフにする
		Application.targetFrameRate = 30; // ターゲットフレームレートを30に設定
		//Load item data
		TextAsset csvFile = Resources.Load ("item_data", typeof(TextAsset)) as TextAsset;
		string[] stArrayData = csvFile.text.Replace ("\r\n", "\n").Split ('\n');
		foreach (string i in stArrayData) {
			ItemData detailData = new ItemData ();
			string[] tmp = i.Split (',');
			detailData.PrefabName = tmp [0];
			detailData.Name = tmp [1];
			detailData.PriceRate = float.Parse (tmp [2]);
			detailData.Caption = tmp [3];
			ListItemData.Add (detailData);
			ListUnlock.Add (false);
		}

		//Load tower data
		int count = 0;
		csvFile = Resources.Load ("unit_data", typeof(TextAsset)) as TextAsset;
		stArrayData = csvFile.text.Replace ("\r\n", "\n").Split ('\n');
		foreach (string i in stArrayData) {
			UnitData detailData = new UnitData ();
			string[] tmp = i.Split (',');
			detailData.PrefabName = tmp [0];
			detailData.Name = tmp [1];
			detailData.Price = int.Parse (tmp [2]);
			if (count < 20) {
				detailData.MenuColor = new Color (float.Parse (tmp [3]) / 255 * 1.5f, float.Parse (tmp [4]) / 255 * 1.5f, float.Parse (tmp [5]) / 255 * 1.5f);
			} else {
				detailData.MenuColor = new Color (float.Parse (tmp [3]) / 255, float.Parse (tmp [4]) / 255, float.Parse (tmp [5]) / 255);
			}
			detailData.Caption = tmp [6];
			ListUnitData.Add (detailData);
			ListUnlock.Add (false);
			count++;
		}

		//Load enemy data
		csvFile = Resources.Load ("enemy_data", typeof(TextAsset)) as TextAsset;
		stArrayData = csvFile.text.Replace ("\r\n", "\n").Split ('\n');
		foreach (string i in stArrayData) {
			EnemyData detailData = new EnemyData ();
			string[] tmp = i.Split (',');
			detailData.PrefabName = tmp [0];
			detailData.Name = tmp [1];
			detailData.Caption = tmp [2];
			detailData.Prefab = (GameObject)Resources.Load ("Prefab/Enemy/" + tmp [0]);
			ListEnemyData.Add (detailData);
		}

		//Load user deck and slot data
		//デッキ８つ分
		for (int i = 0; i < 8; i++) {
			ListUserDeck.Add (-1);
			ListUserDeckItem.Add (-1);
		}
		//スロット３つ分
		for (int i = 0; i < 3; i++) {
			ListSlotStatus.Add (-1);
			ListSlotData.Add (string.Empty);
		}
		DataLoad ();
		Invoke ("GetScreenSize", 0.1f);
	}

	public void LoadStageData (int StageID)
	{
		Debug.Log ("LoadStageData" + StageID);
		ListStageData.Clear ();
		int[] EventID = {	0,1,2,4,3,5,
				 			10,7,8,13,12,11,
				 			6,9,15,14
							};
		int count = 0;
		TextAsset csvFile = Resources.Load ("stage_data_" + StageID, typeof(TextAsset)) as TextAsset;
		string[] stArrayData = csvFile.text.Replace ("\r\n", "\n").Split ('\n');
		bool waveFlg = false;
		foreach (string i in stArrayData) {
			string[] tmp = i.Split (',');
			count++;
			int result;
			if (int.TryParse (tmp [0], out result)) {
				StageData detailData = new StageData ();
				if (count == 1) {
					detailData.EventTime = 3;
				} else {
					detailData.EventTime = 10;
				}
				detailData.EventID = -3;
				detailData.EventSubID1 = int.Parse (tmp [0]);
				ListStageData.Add (detailData);
				waveFlg = true;
				//ユーザー生成ステージ
				if (int.Parse (tmp [0]) > 15) {
					
					//ビーム描画同期
					detailData = new StageData ();
					detailData.EventTime = 0;
					if (count == 1) {
						detailData.EventTime = 20;
					}
					detailData.EventID = int.Parse (tmp [0]);
					detailData.EventSubID1 = 1;
					ListStageData.Add (detailData);

					//ビームストップ
					detailData = new StageData ();
					detailData.EventTime = 10000;
					detailData.EventID = int.Parse (tmp [0]);
					detailData.EventSubID1 = 0;
					ListStageData.Add (detailData);
				}
			} else {
				bool firstEventFlg = true;
				for (int j = 1; j < tmp.Length; j++) {
					if (tmp [j].Length > 0) {
						StageData detailData = new StageData ();
						if (firstEventFlg) {
							firstEventFlg = false;
							if (waveFlg) {
								waveFlg = false;
								detailData.EventTime = 5;
							} else {
								detailData.EventTime = 10;
							}
						} else {
							detailData.EventTime = 0;
						}					
						detailData.EventID = EventID [j - 1];
						detailData.EventSubID1 = int.Parse (tmp [j]);
						ListStageData.Add (detailData);
					}
				}
			}
		}
	}

	public void SetSlotData (int SlotID)
	{
		Debug.Log ("SetSlotData" + SlotID);
		string dataStr = "Z1rc4532Tb6io9jegDOqRUIJnVQ8sACxwNtazfKYBMGHdvmLFElk0h7PypuXWS";
		ListStageData.Clear ();
		string detailStr = ApplicationManager.instance.UnzipString (ListSlotData [SlotID]);
		string[] dataArray = detailStr.Split ("@" [0]);
		StageData detailData;

		bool boolWave = true;
		bool boolFirst = true;
		bool boolFirstEvent = true;
		int waveCount = 0;
		for (int i = 1; i < dataArray.Length; i++) {
			if (boolWave) {
				boolWave = false;
				detailData = new StageData ();
				if (i == 1) {
					detailData.EventTime = 3;
				} else {
					detailData.EventTime = 8;
				}
				detailData.EventID = -3;
				detailData.EventSubID1 = -1;
				ListStageData.Add (detailData);
				boolFirst = true;
			} else {
				waveCount++;
				if (waveCount == 2) {
					waveCount = 0;
					boolWave = true;
				}
			}
			boolFirstEvent = true;
			for (int j = 0; j < dataArray [i].Length / 2; j++) {
				int code = 0;
				code += dataStr.IndexOf (dataArray [i].Substring (j * 2, 1)) * 62;
				code += dataStr.IndexOf (dataArray [i].Substring (j * 2 + 1, 1));
				int eventId = code / 200;
				int eventSubId1 = code % 200;
				if (eventSubId1 == 0) {
					eventId -= 1;
					eventSubId1 = 200;
				}
				detailData = new StageData ();
				if (boolFirstEvent) {
					boolFirstEvent = false;
					if (boolFirst) {
						detailData.EventTime = 3;
						boolFirst = false;
					} else {
						detailData.EventTime = 8;
					}
				} else {
					detailData.EventTime = 0;
				}
				detailData.EventID = eventId;
				detailData.EventSubID1 = eventSubId1;
				ListStageData.Add (detailData);
			}
		}
		detailData = new StageData ();
		detailData.EventTime = 4;
		detailData.EventID = -6;
		detailData.EventSubID1 = -1;
		ListStageData.Add (detailData);
	}

	void GetScreenSize ()
	{
		Debug.Log ("画面サイズ：" + Screen.width + " x " + Screen.height);
		
		float rate = 1024f / Screen.height;
		if (rate > 1f) {
			rate = 1f;
		}
		int width = (int)(Screen.width * rate);
		int height = (int)(Screen.height * rate);
		Screen.SetResolution (width, height, true, 15);
		screenWidth = Screen.width;
		screenHeight = Screen.height;
		Debug.Log ("解像度変更後：" + screenWidth + " x " + screenHeight);
		//少数点丸めるのに利用
		float rate2 = 16f / screenHeight;
		float num1 = screenHeight * rate2;//16
		float num2 = screenWidth * rate2;//10以上なら丸める対象
		Debug.Log ("縦横比：" + Mathf.Round (num2) + " : " + num1);
		// 高さ１６に対して横が10以上なら丸める
		if (Mathf.Round (num2) > 10) {
			Debug.Log ("10:16を超えていいるので要調整");
			float originalWidth = screenWidth;// 横の長さ
			screenWidth = screenHeight / 1.6f;
			cameraWidth = screenWidth / originalWidth;
		}
	}

	public void SceneChange (string setSceneName)
	{
		SceneChangeStartFlg = true;
		instance.SetVisibleBanner (false);
		SceneName = setSceneName;
		GameObject targetFade = GameObject.Find ("Fade");
		if (targetFade) {
			TweenAlpha ta = TweenAlpha.Begin (targetFade, 0.5f, 1f);
			targetFade.GetComponent<TweenAlpha> ().from = 0f;
			EventDelegate.Set (ta.onFinished, FadeOutComplete);
		}
	}

	public void FadeOutComplete ()
	{
		Debug.Log ("FadeOutComplete");
		Time.timeScale = 1f;
		SceneManager.LoadScene (SceneName);
		SceneChangeStartFlg = false;
	}

	public void SetGameWindowSize ()
	{
		Debug.Log ("=== 解像度対応開始 ===");
		Debug.Log ("画面サイズ：" + screenWidth + " x " + screenHeight);
		GameObject camera = GameObject.Find ("Main Camera");
		Camera c = camera.GetComponent<Camera> ();
		float designHeight = 9f; 
		// この数値は使用画像とカメラから決まる固定値です。変更しないでください
		float designWidth = 16f;
		float designOrthographicSize = 3.48f;
		// 縦横比
		float designRadio = designHeight / designWidth;
		float screenRadio = screenWidth / screenHeight;
		float radio = screenRadio / designRadio;
		c.orthographicSize = designOrthographicSize / radio;
		if (cameraWidth > -1f) {
			c.rect = new Rect ((1f - cameraWidth) / 2f, 0f, cameraWidth, 1f);
			CreateBackgroundCamera ();
		}
		// カメラ
		camera.transform.position = new Vector3 (0, designOrthographicSize - designOrthographicSize / radio, -10);
	}
	
	public void FadeIn ()
	{
		GameObject targetFade = GameObject.Find ("Fade");
		if (targetFade) {
			TweenAlpha ta = TweenAlpha.Begin (targetFade, 0.5f, 0f);
			targetFade.GetComponent<TweenAlpha> ().from = 1f;
		}
	}

	private void CreateBackgroundCamera ()
	{
		if (_backgroundCamera != null)
			return;
		
		// 左右の帯を表示するためのCamera
		var go = new GameObject ("Background Color Camera");
		_backgroundCamera = go.AddComponent<Camera> ();
		_backgroundCamera.depth = -99;
		// FoVを0に設定するとwarningが出るため、小さい値を代入する
		_backgroundCamera.fieldOfView = 1;
		_backgroundCamera.farClipPlane = 1.1f;
		_backgroundCamera.nearClipPlane = 1;
		_backgroundCamera.cullingMask = 0;
		_backgroundCamera.depthTextureMode = DepthTextureMode.None;
		_backgroundCamera.backgroundColor = backgroundColor;
		_backgroundCamera.renderingPath = RenderingPath.Forward;
		_backgroundCamera.clearFlags = CameraClearFlags.Color;
		_backgroundCamera.useOcclusionCulling = false;
	}

	/* ADMOB START */
	// バナー広告のリクエストを作成
	public void RequestBanner ()
	{
		#if UNITY_ANDROID
		string adUnitId = "ca-app-pub-0000000000000000/0000000000";  // normal
#elif UNITY_IPHONE
		string adUnitId = "INSERT_CB_IPHONE_UNIT_ID_HERE";
#else
		string adUnitId = "unexpected_platform";
#endif
		// バナーをCreateして、ViewをLoadする
		bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Bottom);
		var request = new AdRequest.Builder ().Build ();
		bannerView.LoadAd (request);
	}
	// 広告の表示、非表示指示
	public void SetVisibleBanner (bool visible_flg)
	{
		if (visible_flg) {
			bannerView.Show ();
		} else {
			bannerView.Hide ();
		}
	}

	// インタースティシャル広告のリクエストを作成
	public void RequestInterstitial ()
	{
		#if UNITY_ANDROID
		string adUnitId = "ca-app-pub-0000000000000000/1111111111";  // normal
#elif UNITY_IPHONE
		string adUnitId = "INSERT_IOS_INTERSTITIAL_AD_UNIT_ID_HERE";
#else
		string adUnitId = "unexpected_platform";
#endif
		// Initialize an InterstitialAd 
		interstitial = new InterstitialAd (adUnitId);
		var request = new AdRequest.Builder ().Build ();
		interstitial.LoadAd (request);
	}
	// 広告の表示、非表示指示
	public void SetVisibleInterstitial ()
	{
		if (interstitial.IsLoaded ()) {
			interstitial.Show ();
		}
	}
	/* ADMOB END */

	// データロード
	public void DataLoad ()
	{
		Debug.Log ("データロード");
		//解放レベル
		LevelUnlock = PlayerPrefs.GetInt ("LevelUnlock", 0);
		SoundOnFlg = PlayerPrefs.GetInt ("SoundOnFlg", 1);
		BoueiPoint = PlayerPrefs.GetInt ("BoueiPoint", 0);
		ListUserDeck [0] = PlayerPrefs.GetInt ("ListUserDeck0", 0);
		ListUserDeck [1] = PlayerPrefs.GetInt ("ListUserDeck1", 3);
		ListUserDeck [2] = PlayerPrefs.GetInt ("ListUserDeck2", 4);
		ListUserDeck [3] = PlayerPrefs.GetInt ("ListUserDeck3", 5);
		ListUserDeck [4] = PlayerPrefs.GetInt ("ListUserDeck4", 1);
		ListUserDeck [5] = PlayerPrefs.GetInt ("ListUserDeck5", 2);
		ListUserDeck [6] = PlayerPrefs.GetInt ("ListUserDeck6", 16);
		ListUserDeck [7] = PlayerPrefs.GetInt ("ListUserDeck7", 17);

		for (int i = 0; i < 8; i++) {
			string key = string.Format ("ListUserDeckItem{0}", i);
			ListUserDeckItem [i] = PlayerPrefs.GetInt (key, -1);
		}
		for (int i = 0; i < 3; i++) {
			string key = string.Format ("ListSlotStatus{0}", i);
			ListSlotStatus [i] = PlayerPrefs.GetInt (key, 0);
			string key2 = string.Format ("ListSlotData{0}", i);
			ListSlotData [i] = PlayerPrefs.GetString (key2, string.Empty);
		}
		for (int i = 0; i < ListUnlock.Count; i++) {
			string key = string.Format ("ListUnlock{0}", i);
			if (PlayerPrefs.GetInt (key, 0) == 0) {
				ListUnlock [i] = false;
			} else {
				ListUnlock [i] = true;
			}
		}
		// ガチャ解放データ
		ListUnlock [26] = true; // item 20
		ListUnlock [27] = true; // item 21
		ListUnlock [28] = true; // item 22
		ListUnlock [29] = true; // item 23
		ListUnlock [30] = true; // item 24
		ListUnlock [31] = true; // item 25
		ListUnlock [42] = true; // unit 21 ローガン
		ListUnlock [43] = true; // unit 22 ビアンカ

	}

	// データセーブ
	public void DataSave ()
	{
		Debug.Log ("データセーブ");
		PlayerPrefs.SetInt ("LevelUnlock", LevelUnlock);
		PlayerPrefs.SetInt ("SoundOnFlg", SoundOnFlg);
		PlayerPrefs.SetInt ("BoueiPoint", BoueiPoint);
		for (int i = 0; i < 8; i++) {
			string key = string.Format ("ListUserDeck{0}", i);
			PlayerPrefs.SetInt (key, ListUserDeck [i]);
		}
		for (int i = 0; i < 8; i++) {
			string key = string.Format ("ListUserDeckItem{0}", i);
			PlayerPrefs.SetInt (key, ListUserDeckItem [i]);
		}
		for (int i = 0; i < ListSlotStatus.Count; i++) {
			string key = string.Format ("ListSlotStatus{0}", i);
			PlayerPrefs.SetInt (key, ListSlotStatus [i]);
			string key2 = string.Format ("ListSlotData{0}", i);
			PlayerPrefs.SetString (key2, ListSlotData [i]);
		}
		for (int i = 0; i < ListUnlock.Count; i++) {
			string key = string.Format ("ListUnlock{0}", i);
			if (ListUnlock [i]) {
				PlayerPrefs.SetInt (key, 1);
			} else {
				PlayerPrefs.SetInt (key, 0);
			}
		}
		PlayerPrefs.Save ();
	}


	// デバック用 データ リセット
	public void DataReset ()
	{
		Debug.Log ("データリセット");
		//解放レベル
		LevelUnlock = 6;
		SoundOnFlg = 1;

		for (int i = 0; i < ListUnlock.Count; i++) {
			ListUnlock [i] = false;
			ListUnlock [i] = true;
		}
		// 解放データ
		ListUnlock [26] = true; // item 20
		ListUnlock [27] = true; // item 21
		ListUnlock [28] = true; // item 22
		ListUnlock [29] = true; // item 23
		ListUnlock [30] = true; // item 24
		ListUnlock [31] = true; // item 25
		ListUnlock [42] = true; // unit 21 ローガン
		ListUnlock [43] = true; // unit 22 ビアンカ
		ListUserDeck [0] = 0;
		ListUserDeck [1] = 3;
		ListUserDeck [2] = 4;
		ListUserDeck [3] = 5;
		ListUserDeck [4] = 1;
		ListUserDeck [5] = 2;
		ListUserDeck [6] = 16;
		ListUserDeck [7] = 17;

		for (int i = 0; i < ListSlotStatus.Count; i++) {
			ListSlotStatus [i] = 0;
			ListSlotData [i] = string.Empty;
		}
		for (int i = 0; i < 8; i++) {
			ListUserDeckItem [i] = -1;
		}
		BoueiPoint = 0;
		DataSave ();
	}

	/// <summary>
	/// zip圧縮します
	/// </summary>
	/// <param name="sBuffer">圧縮する文字列</param>
	/// <returns>圧縮された文字列</returns>
	public string ZipString (string sBuffer)
	{
		MemoryStream sMemory = null;
		BZip2OutputStream sStream = null;
		string sReturn;
		
		try {
			sMemory = new MemoryStream ();
			int iLen = sBuffer.Length;
			using (BinaryWriter w = new BinaryWriter (sMemory, Encoding.ASCII)) {
				w.Write (iLen);
				sStream = new BZip2OutputStream (sMemory);
				sStream.Write (Encoding.ASCII.GetBytes (sBuffer), 0, sBuffer.Length);
				sStream.Close ();
				sReturn = Convert.ToBase64String (sMemory.ToArray ());
				sMemory.Close ();
				w.Close ();

			}
		} finally {
			// エラーや何らかの理由で中途で抜けることになってもBZip2OutputStreamとMemoryStreamを確実に閉じる
			if (sStream != null)
				sStream.Dispose ();
			if (sMemory != null)
				sMemory.Dispose ();
		}
		
		return sReturn;
	}

	/// <summary>
	/// zip解凍します
	/// </summary>
	/// <param name="compbytes">圧縮文字列</param>
	/// <returns>解凍された文字列</returns>
	public string UnzipString (string compbytes)
	{
		MemoryStream sMemory = null;
		BZip2InputStream sStream = null;
		string sReturn;
		
		try {
			sMemory = new MemoryStream (Convert.FromBase64String (compbytes));

			using (BinaryReader r = new BinaryReader (sMemory, Encoding.ASCII)) {
				int iLen = r.ReadInt32 ();
				sStream = new BZip2InputStream (sMemory);
				byte[] sBuffer = new byte[iLen];
				sStream.Read (sBuffer, 0, sBuffer.Length);
				sStream.Close ();
				sMemory.Close ();
				sReturn = Encoding.ASCII.GetString (sBuffer);
				r.Close ();
			}

		} catch {
			// 解凍できない = 圧縮後文字列が壊れている。
			sReturn = "err";
		} finally {
			// エラーや何らかの理由で中途で抜けることになってもBZip2InputStreamとMemoryStreamを確実に閉じる
			if (sStream != null)
				sStream.Dispose ();
			if (sMemory != null)
				sMemory.Dispose ();
		}
		
		return sReturn;
	}
}
