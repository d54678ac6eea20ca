using UnityEngine;
using UnityEngine.SceneManagement;

public class Init : MonoBehaviour
{	

	// Use this for initialization
	void Start ()
	{
		Debug.Log ("Init");
		ApplicationManager.instance.RequestBanner ();
		// Title loads 0.1 s after the banner request.
		Invoke ("InitEnd", 0.1f);
	}

	void InitEnd ()
	{
		SceneManager.LoadScene ("Title");
		return;
	}
}
