/*
 * Gives each body part of the ragdoll its own response to collisions. A hit in the 6–10 speed band
 * swaps in the Ushib sprite, and a hit above 10 swaps in Perelom; both add to UIControllerGame's
 * static counters and to ScoreGamePlay. Start widens this part's hinge limits. Update puts the
 * sprite back a second after a hit, watches the head for the end of a run, and refreshes the car
 * bonus from PlayerPrefs. All scoring waits on UIControllerGame.isGameStart and isGameStop, which
 * that class owns.
 */
using UnityEngine;

public class StickmanPart : MonoBehaviour
{
	Rigidbody2D MyRB;
	HingeJoint2D MyHJ;
	GameObject MyGO;
	/// <summary>
	/// Speed of this part, refreshed each frame in Update. It is the impact speed used when the
	/// other collider has no Rigidbody2D.
	/// </summary>
	public float velosity;
	/// <summary>
	/// Seconds counted since the last hit while dmg is set; set back to 0 when the sprite reverts.
	/// </summary>
	public float i;
	/// <summary>
	/// Role flags set per part in the Inspector. Each flag that is set runs its own block in
	/// OnCollisionEnter2D, so a part with two flags set is counted and scored twice per hit.
	/// </summary>
	public bool isHead;
	public bool isHend1;
	public bool isHend2;
	public bool isBody;
	public bool isLeg1;
	public bool isLeg2;
	/// <summary>
	/// True from a damaging hit until Update restores the Normal sprite about one second later.
	/// </summary>
	public bool dmg;
	public bool endGame;
	/// <summary>
	/// Points added to every scoring hit. It is 0 for car 0 and otherwise Car*5+5, so car 2 gives
	/// 15.
	/// </summary>
	int ScoreCar;
	/// <summary>
	/// Last saved Car value seen, so ScoreCar is recomputed only when the saved value changes;
	/// starting at 0 matches car 0's bonus of 0.
	/// </summary>
	int Car;

	/// <summary>
	/// Normal is the resting sprite. Update adopts any current sprite that is none of these three
	/// as the new Normal.
	/// </summary>
	public Sprite Normal, Ushib, Perelom;

	/// <summary>
	/// Head only: timer counts seconds of play, and timer2 counts seconds spent nearly still after
	/// the first five.
	/// </summary>
	float timer;
	float timer2;

	/// <summary>
	/// Added to both hinge limit angles in Start, on every part except the one named UPBody.
	/// </summary>
	public float Offsetmax, Offsetmin;

	void Start ()
	{
		dmg = endGame = false;

		MyGO = gameObject;
		MyRB = GetComponent<Rigidbody2D> ();
		MyHJ = GetComponent<HingeJoint2D> ();

		// limits is a struct copy, so the changed value has to be written back to take effect.
		if (gameObject.name != "UPBody") {
			JointAngleLimits2D a = MyHJ.limits;
			a.max += Offsetmax;
			a.min += Offsetmin;
			MyHJ.limits = a;
		}
	}

	/// <summary>
	/// Needs a Camera2DFollow component on the main camera; every damaging hit calls this.
	/// </summary>
	void DoSlowMotion ()
	{
		Camera.main.gameObject.GetComponent<Camera2DFollow> ().DoSlowMotion ();
	}

	void Update ()
	{
		// Unity runs collision callbacks before Update in a frame, so OnCollisionEnter2D reads the
		// speed stored by the previous Update, not the speed after impact.
		velosity = MyRB.velocity.magnitude;

		if (UIControllerGame.isGameStart) {
			// After five seconds of play, each frame the head moves at 0.1 or slower adds to
			// timer2. Once more than one second has built up, isPlayerEnd starts
			// UIControllerGame's countdown. timer2 is not cleared when the head moves again, so
			// the still time adds up across separate pauses.
			if (isHead) {
				timer += 1 * Time.deltaTime;
				if (timer > 5) {
					if (velosity <= 0.1f) {
						timer2 += 1 * Time.deltaTime;
						if (timer2 > 1) {
							UIControllerGame.isPlayerEnd = true;
						}
					}
				}
			}
		}

		// Puts the sprite back once i passes one second after the hit that set dmg.
		if (dmg) {
			i += 1 * Time.deltaTime;
			if (i > 1) {
				dmg = false;

				i = 0;

				MyGO.GetComponent<SpriteRenderer> ().sprite = Normal;
			}
		}

		// A sprite matching none of the three was set from outside, so it becomes the new Normal
		// and SetSkins.isSetSkin is set false.
		if (MyGO.GetComponent<SpriteRenderer> ().sprite != Normal && MyGO.GetComponent<SpriteRenderer> ().sprite != Ushib && MyGO.GetComponent<SpriteRenderer> ().sprite != Perelom) {
			Normal = MyGO.GetComponent<SpriteRenderer> ().sprite;
			SetSkins.isSetSkin = false;
		}

		// PlayerPrefs is read every frame, but the bonus changes only with Car. For example, Car 3
		// gives 3*5+5 = 20.
		if (Car != PlayerPrefs.GetInt ("Car")) {
			if (PlayerPrefs.GetInt ("Car") == 0) {
				ScoreCar = 0;
			} else {
				ScoreCar = (PlayerPrefs.GetInt ("Car") * 5) + 5;
			}
			Car = PlayerPrefs.GetInt ("Car");
		}
	}



	/// <summary>
	/// Points come only while a round runs and is not stopped. Speeds from 6 to 10 count as Ushib,
	/// speeds above 10 count as Perelom, and speeds below 6 just restore Normal.
	/// </summary>
	void OnCollisionEnter2D (Collision2D coll)
	{
		if (!UIControllerGame.isGameStop && UIControllerGame.isGameStart) {
			// When the other object has a Rigidbody2D, the relative velocity picks the band, but
			// the points come from the other body's own speed.
			if (coll.gameObject.GetComponent<Rigidbody2D> () != null) {
				if (coll.relativeVelocity.magnitude >= 6 && coll.relativeVelocity.magnitude <= 10) {
					// Set for any hit in this band, even on a part with no role flag set.
					FXPL.isUs = true;
					if (isHead) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						// The head gets 3 more points than other parts: a body at 8.7 adds
						// (int)8.7 + 3 + ScoreCar = 11 + ScoreCar.
						UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + 3 + ScoreCar;
					}
					if (isHend1) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
					}
					if (isHend2) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
					}
					if (isLeg1) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
					}
					if (isLeg2) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
					}
					if (isBody) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
					}
				} else if (coll.relativeVelocity.magnitude > 10) {
					FXPL.isPer = true;
					if (isHead) {

						// The Blood prefab appears at the first contact point only when the saved
						// Blood value is 0.
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}

						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						// Perelom points are added only when the other body moves at 15 or slower.
						// Faster hits still raise Perelomov, which UIControllerGame weights at 150
						// each.
						if (coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude <= 15) {
							// The head bonus here is 10 instead of 3.
							UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + 10 + ScoreCar;
						}
					}
					if (isHend1) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude <= 15) {
							UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
						}
					}
					if (isHend2) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude <= 15) {
							UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
						}
					}
					if (isLeg1) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude <= 15) {
							UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
						}
					}
					if (isLeg2) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude <= 15) {
							UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
						}
					}
					if (isBody) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude <= 15) {
							UIControllerGame.ScoreGamePlay += (int)coll.gameObject.GetComponent<Rigidbody2D> ().velocity.magnitude + ScoreCar;
						}
					}
				} else {
					// A hit slower than 6 restores Normal at once; dmg and i are left as they are,
					// so Update sets Normal again when i passes one second.
					MyGO.GetComponent<SpriteRenderer> ().sprite = Normal;
				}
			} else {
				// When the other object has no Rigidbody2D, this part's own stored speed picks the
				// band and sets the points. For example, velosity 12.4 on a leg gives Perelom and
				// 12 + ScoreCar.
				if (velosity >= 6 && velosity <= 10) {
					FXPL.isUs = true;
					if (isHead) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)velosity + 3 + ScoreCar;
					}
					if (isHend1) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
					}
					if (isHend2) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
					}
					if (isLeg1) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
					}
					if (isLeg2) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
					}
					if (isBody) {
						MyGO.GetComponent<SpriteRenderer> ().sprite = Ushib;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Ushibov++;
						UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
					}
				} else if (velosity > 10) {
					FXPL.isPer = true;
					if (isHead) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						// The same cap of 15 as above, applied to this part's own speed.
						if (velosity <= 15) {
							UIControllerGame.ScoreGamePlay += (int)velosity + 10 + ScoreCar;
						}
					}
					if (isHend1) {

						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (velosity <= 15) {
							UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
						}
					}
					if (isHend2) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (velosity <= 15) {
							UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
						}
					}
					if (isLeg1) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (velosity <= 15) {
							UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
						}
					}
					if (isLeg2) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (velosity <= 15) {
							UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
						}
					}
					if (isBody) {
						if (PlayerPrefs.GetInt ("Blood") == 0) {
							Instantiate (Resources.Load<GameObject> ("Blood"), coll.contacts [0].point, Quaternion.identity);
						}
						MyGO.GetComponent<SpriteRenderer> ().sprite = Perelom;
						DoSlowMotion ();
						dmg = true;
						UIControllerGame.Perelomov++;
						if (velosity <= 15) {
							UIControllerGame.ScoreGamePlay += (int)velosity + ScoreCar;
						}
					}
				} else {
					MyGO.GetComponent<SpriteRenderer> ().sprite = Normal;
				}
			}
		}
	}
}
