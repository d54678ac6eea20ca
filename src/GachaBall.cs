/*
 * Drives one gacha capsule from its physics drop to its reveal: triggers play a drop sound or, in
 * the collect zone, move it to the UI layer and start a scripted flight. When the capsule arrives,
 * FixedUpdate plays the open animation, and GachaOpenAnimeEnd hands it to the Gacha scene manager
 * and destroys it.
 */
using UnityEngine;

public class GachaBall : MonoBehaviour
{
	private Transform t;
	private Transform nt;
	private Animator anim;
	private Gacha sceneManager;
	/// <summary>
	/// 0 while falling under physics, 1 while flying to the centre, 2 once opened, so the flight
	/// and sound run only once.
	/// </summary>
	private int OpenFlg = 0;
	private float xs = 0f;
	private float ys = 0f;
	private float tx = 0f;
	private float ty = 0f;
	//gacha Contents 
	public int UnitID = -1;
	public int ItemID = -1;
	public int UnlockID = -1;

	void Awake ()
	{
		t = transform;
		nt = t.FindChild ("nakami_center");
		anim = GetComponent<Animator> ();
		sceneManager = GameObject.Find ("SceneManager").GetComponent<Gacha> ();
	}

	void FixedUpdate ()
	{
		// Keeps the content child upright while the capsule itself spins.
		nt.rotation = Quaternion.identity;
		if (OpenFlg == 1) {
			if (t.position.x > tx) {
				xs = xs - 0.002f;
			} else if (t.position.x < tx) {
				xs = xs + 0.002f;
			}
			if (t.position.y > ty) {
				ys = ys - 0.002f;
			} else if (t.position.y < ty) {
				ys = ys + 0.002f;
			}
			// A 0.0005 drag toward zero speed follows, so when already moving toward the target
			// the speed grows by a net 0.0015 per step.
			if (xs > 0f) {
				xs = xs - 0.0005f;
			} else if (xs < 0f) {
				xs = xs + 0.0005f;
			}
			if (ys > 0f) {
				ys = ys - 0.0005f;
			} else if (ys < 0f) {
				ys = ys + 0.0005f;
			}
			t.position = new Vector3 (t.position.x + xs, t.position.y + ys, 0);
			t.rotation = Quaternion.Euler (new Vector3 (0, 0, t.localEulerAngles.z - 5));
			if (t.localScale.x < 2f) {
				t.localScale = new Vector3 (t.localScale.x + 0.01f, t.localScale.y + 0.01f, 1f);
			}
			float distans = Vector3.Distance (t.position, Vector3.zero);
			if (distans < 0.2f) {
				OpenFlg = 2;
				ADX2SoundManager.instance.PlaySe ("SE_GACHA_GET");
				anim.SetTrigger ("Open");
			}
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		if (col.name == "GachaDropSound") {
			ADX2SoundManager.instance.PlaySe ("SE_GACHA_DROP");
		} else if (col.name == "GachaGet") {
			OpenFlg = 1;
			gameObject.GetComponent<Rigidbody2D> ().isKinematic = true;
			gameObject.layer = LayerMask.NameToLayer ("UI");
			foreach (SpriteRenderer s in GetComponentsInChildren<SpriteRenderer> (true)) {
				s.sortingLayerName = "UI";
				s.sortingOrder = s.sortingOrder + 100;
			}
		}
	}

	public void GachaOpenAnimeEnd ()
	{
		sceneManager.OpenGacha (this.gameObject);
		Destroy (this.gameObject);
	}
}
