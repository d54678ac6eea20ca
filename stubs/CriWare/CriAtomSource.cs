// Stand-in for the CRI ADX2 sound kit: no sound is played; a cue is printed while the volume is up.
using UnityEngine;

public class CriAtomSource : MonoBehaviour
{
	public string cueSheet;
	public bool use3dPositioning;
	public bool androidUseLowLatencyVoicePool;
	public float volume = 1f;

	public void Play(string cueName)
	{
		// A destroyed source plays nothing.
		if (volume > 0 && this) Debug.Log("se: " + cueName);
	}
}
