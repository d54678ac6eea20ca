/*
 * Launches an arrow along its starting z angle with a single force in Awake, turns it to face its
 * velocity while flying, and on the first trigger contact stops it, gives it a random angle and
 * fires the delete animation trigger.
 */
using UnityEngine;

public class Arrow : MonoBehaviour
{	

	private Transform t;
	private Rigidbody2D r2d;
	private Animator anim;
	public bool arrow_flg = true;
	public float add_force = 0.025f;

	void Awake ()
	{
		t = transform;
		anim = GetComponent<Animator> ();
		r2d = GetComponent<Rigidbody2D> ();
		Vector2 direction = new Vector2 (Mathf.Cos (t.localEulerAngles.z * Mathf.Deg2Rad), Mathf.Sin (t.localEulerAngles.z * Mathf.Deg2Rad));
		r2d.AddForce (direction * add_force);
	}

	void Update ()
	{
		// Cleared on hit, so Update stops aiming the arrow along a zero velocity.
		if (arrow_flg) {
			Vector2 vel = r2d.velocity;
			float angle = Mathf.Atan2 (vel.y, vel.x) * Mathf.Rad2Deg;
			r2d.MoveRotation (angle);
		}
	}

	void OnTriggerEnter2D (Collider2D col)
	{
		t.localRotation = Quaternion.Euler (new Vector3 (0, 0, Random.Range (0, 360)));
		anim.SetTrigger ("delete");
		arrow_flg = false;
		r2d.velocity = Vector2.zero;
		r2d.isKinematic = true;
		this.gameObject.layer = 20;
	}

	public void DestroyMe ()
	{
		Destroy (this.gameObject);
	}

}
