/*
 * Works like Turel, but its line cast runs along Spawn's positive right axis. While it can still
 * fire, ShootAnim stays visible and the sound restarts whenever it has stopped. After MaxShoot
 * bullets ShootAnim is hidden. The sound is not stopped, so it plays out to its end.
 */
using UnityEngine;

public class TurelGun : MonoBehaviour
{
	public AudioSource aud;
	public GameObject ShootAnim;
	public Transform bullet, Spawn;
	public float time, timeMax;

	public int MaxShoot;
	public int isShoot;

	public float StartCast, EndCast;
	bool isShooting;

	void Start ()
	{
		// Hidden at start so it shows only while the gun fires.
		ShootAnim.SetActive (false);
		isShooting = false;
	}

	void Update ()
	{
		if (!UIControllerGame.isGameStop && UIControllerGame.isGameStart) {
			RaycastHit2D hit = Physics2D.Linecast ((StartCast * Spawn.transform.right + Spawn.position), (EndCast * Spawn.transform.right + Spawn.position));
			Debug.DrawLine ((StartCast * Spawn.transform.right + Spawn.position), (EndCast * Spawn.transform.right + Spawn.position));

			if (hit.collider != null) {
				if (hit.collider.gameObject.tag == "Player" || hit.collider.gameObject.tag == "Parts") {
					isShooting = true;
				}
			}


			if (isShoot < MaxShoot && isShooting) {
				if (PlayerPrefs.GetInt ("BGM") == 0 && !aud.isPlaying) {
					aud.Play ();
				}

				ShootAnim.SetActive (true);
				time += 1 * Time.deltaTime;
				if (time > timeMax) {
					Instantiate (bullet, Spawn.position, Spawn.transform.rotation);

					isShoot++;
					time = 0;
				}
			} else {
				ShootAnim.SetActive (false);
			}
		}
	}
}
