/*
 * When a body with a Rigidbody2D moving faster than 2 hits this object, it spawns Explosive in its
 * place and destroys itself. It checks only isGameStop, so it also reacts before a round starts.
 */
using UnityEngine;

public class TNT : MonoBehaviour
{
	public GameObject Explosive;

	void OnCollisionEnter2D (Collision2D coll)
	{
		if (!UIControllerGame.isGameStop) {
			if (coll.gameObject.GetComponent<Rigidbody2D> () != null) {
				if (coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude > 2) {
					Instantiate (Explosive, transform.position, Quaternion.identity);
					Destroy (gameObject);
				}
			}
		}
	}
}
