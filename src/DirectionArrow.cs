using UnityEngine;

/// <summary>
/// SetStop hides the arrow; it is presumably called by an animation event at the end of a clip.
/// </summary>
public class DirectionArrow : MonoBehaviour {
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {

	}

	public void SetStop(){
		gameObject.SetActive(false);
	}
	
}
