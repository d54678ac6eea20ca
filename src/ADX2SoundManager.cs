/*
 * Plays sound-effect cues through one CriAtomSource that Start attaches with a fixed cue sheet and
 * no 3D positioning, and Awake publishes the static instance other scripts call.
 */
using UnityEngine;

public class ADX2SoundManager : MonoBehaviour
{
	public static ADX2SoundManager instance = null;
	private CriAtomSource atomSourceSe;
	private string cueSheetName = "CueSheet_JimenBoueiGun";
	void Awake ()
	{
		instance = this;
	}
	
	void Start ()
	{
		Debug.Log ("====== ADX2SoundManager Init ======");
		atomSourceSe = gameObject.AddComponent<CriAtomSource> ();
		atomSourceSe.cueSheet = cueSheetName;
		atomSourceSe.use3dPositioning = false;
		atomSourceSe.androidUseLowLatencyVoicePool = true;
	}

	public void PlaySe (string cueName)
	{
		atomSourceSe.Play (cueName);
		return;
	}

	/// <summary>
	/// Only a flag of exactly 1 gives full volume; any other value mutes.
	/// </summary>
	public void SeOnOff (int OnOffFlg)
	{
		if (OnOffFlg == 1) {
			atomSourceSe.volume = 1f;
		} else {
			atomSourceSe.volume = 0;
		}
	}
}
