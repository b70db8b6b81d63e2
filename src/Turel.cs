/*
 * Fires up to MaxShoot bullets, one each time more than timeMax seconds pass, after a line cast
 * touches anything tagged Player or Parts. The line runs from StartCast to EndCast units along
 * Spawn's negative right axis. Once isShooting is set it is never cleared, so firing goes on after
 * the target leaves the line.
 */
using UnityEngine;

public class Turel : MonoBehaviour
{
	public AudioSource aud;
	public Transform bullet, Spawn;
	public float time, timeMax;

	public int MaxShoot;
	public int isShoot;

	public float StartCast, EndCast;
	bool isShooting;

	void Start ()
	{
		isShooting = false;
	}

	void Update ()
	{
		if (!UIControllerGame.isGameStop && UIControllerGame.isGameStart) {
			RaycastHit2D hit = Physics2D.Linecast ((StartCast * -Spawn.transform.right + Spawn.position), (EndCast * -Spawn.transform.right + Spawn.position));
			Debug.DrawLine ((StartCast * -Spawn.transform.right + Spawn.position), (EndCast * -Spawn.transform.right + Spawn.position));

			if (hit.collider != null) {
				if (hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "Parts") {
					isShooting = true;
				}
			}

			if (isShoot < MaxShoot && isShooting) {
				time += 1 * Time.deltaTime;
				if (time > timeMax) {
					Instantiate (bullet, Spawn.position, Spawn.transform.rotation);


					// The shot sound plays only while the saved BGM value is 0.
					if (PlayerPrefs.GetInt ("BGM") == 0) {
						aud.Play ();
					}

					isShoot++;
					time = 0;
				}
			}
		}
	}
}
