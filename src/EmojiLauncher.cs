/*
 * Runs emoji spawning as a chain of coroutines started by name. OnEnable clears the
 * PlayerController mode flags, loads the bomb prefab, picks a random emoji subset and starts
 * EmojiLaunchMaster, which rerolls counts and intervals and then starts one pattern. The standard,
 * bulk and left-right patterns fire through LaunchEmoji and then restart the master. The bomb
 * pattern only builds a list and hands off to one of them, and party mode loops on its own.
 * OnDisable breaks the chain with StopAllCoroutines.
 */
using UnityEngine;
using System.Linq;
using System.Collections;
using System.Collections.Generic;


public class EmojiLauncher : MonoBehaviour
{
		public List<GameObject> emojis = new List<GameObject>();
		public List<GameObject> emojisToLaunch = new List<GameObject>();
		public float TimeToLaunch = 0.5f;
		public int EmojiToLaunch = 20;

		GameObject bomb;
		GameObject hunted;
		AudioSource AudioSwoosh;

		void OnEnable ()
		{
				PlayerController.JungleMode = false;
				PlayerController.PartyMode = false;
				PlayerController.FrostMode = false;
				PlayerController.FriendlyExplosionMode = false;
				PlayerController.PeachMode = false;

				// The int Range excludes its top, giving 5 to 14 emojis; preview uses 3.
				int EmojiVariants = Random.Range (5, 15);

				// refreshEmojiToLaunch and EmojiLaunchBombs add this prefab by reference.
				bomb = Resources.Load ("bomb") as GameObject;

				if (PlayerController.preview)
					refreshEmojiToLaunch (3);
				else
					refreshEmojiToLaunch (EmojiVariants);
				StartCoroutine ("EmojiLaunchMaster");
		}
	
		void Start ()
		{
				PlayerController.JungleMode = false;
				PlayerController.PartyMode = false;
				PlayerController.FrostMode = false;
				PlayerController.FriendlyExplosionMode = false;
				PlayerController.PeachMode = false;

				AudioSwoosh = GameObject.Find ("AudioSwoosh").GetComponent<AudioSource> ();
				Physics.gravity = new Vector3 (0, -12.5f, 0);
		}

		void OnDisable ()
		{
				StopAllCoroutines ();
		}

		IEnumerator EmojiLaunchMaster ()
		{
				// Recenters the launcher, since the bulk and left-right patterns leave it shifted
				// on X.
				transform.position = new Vector3 (0, transform.position.y, transform.position.z);
		
				if (PlayerController.isPlaying && !PlayerController.PartyMode) {
						// p is 0 to 3 and chooses a pattern below.
						int p = UnityEngine.Random.Range (0, 4);
						EmojiToLaunch = UnityEngine.Random.Range (5, 25);
						TimeToLaunch = UnityEngine.Random.Range (0.3f, 0.7f);
						int EmojiVariants = UnityEngine.Random.Range (5, 15);
				
						if (PowerupLauncher.hunterMode) {
								TimeToLaunch = UnityEngine.Random.Range (0.3f, 0.5f);
								EmojiVariants = UnityEngine.Random.Range (10, 15);
								EmojiToLaunch = 20;
						}
			
						if (PlayerController.preview) {
								refreshEmojiToLaunch (3);
						} else {
								refreshEmojiToLaunch (EmojiVariants);
						}

						// By the end of this delay, Start, which runs after OnEnable, has set
						// AudioSwoosh for LaunchEmoji.
						yield return new WaitForSeconds (Random.Range (0.5f, 1.5f));
			
						// Jungle mode forces the bulk pattern at 0.3 s; frost mode, checked later,
						// sets 0.2 s.
						if (PlayerController.JungleMode) {					
								TimeToLaunch = 0.3f;
								p = 1;
						}

						if (PlayerController.FrostMode) {					
								TimeToLaunch = 0.2f;
						}
			
						switch (p) {
						case 0:
								StartCoroutine ("LaunchEmojiStandard");
								break;
						case 1:
								StartCoroutine ("LaunchEmojiBulk");
								break;
						case 2:
								StartCoroutine ("EmojiLaunchLeftRight");
								break;
						case 3:
								// Bombs need a 25% roll, a score over 50, and neither preview nor
								// hunter mode.
								if (UnityEngine.Random.value > 0.75f && !PlayerController.preview && PlayerController.totalScore > 50 && !PowerupLauncher.hunterMode) {
										StartCoroutine ("EmojiLaunchBombs");
								} else {
										StartCoroutine ("LaunchEmojiStandard");
								}
								break;
						default:
								StartCoroutine ("EmojiLaunchMaster");
								break;
						}
				} else if (PlayerController.isPlaying && PlayerController.PartyMode) {
						// Party mode skips the reroll; when not playing, no pattern starts here.
						StartCoroutine ("EmojiLaunchParty");
				}
				yield return new WaitForEndOfFrame ();
		}
	
		/// <summary>
		/// Picks distinct prefabs by removing each pick from a copy, so emojis needs at least
		/// variants entries.
		/// </summary>
		void refreshEmojiToLaunch (int variants = 5)
		{
				List<GameObject> tmpEmojis = new List<GameObject> (emojis);
				List<GameObject> randomEmojis = new List<GameObject> ();
				System.Random rand = new System.Random ();
				for (int i = 0; i < variants; i++) {
						GameObject tmp = tmpEmojis [rand.Next (tmpEmojis.Count)];
						randomEmojis.Add (tmp);
						tmpEmojis.Remove (tmp);
				}
				emojisToLaunch = randomEmojis;
		
				if (PowerupLauncher.hunterMode) {
						// SingleOrDefault yields null when no prefab matches the first hunted
						// name; LaunchEmoji skips null entries.
						hunted = emojis
					.Where (obj => obj.name == PlayerControllerHunter.hunted [0].name)
					.SingleOrDefault ();
						emojisToLaunch.Add (hunted);
				}
		
				// With a score over 10, a bomb joins the list 90% of the time.
				if (Random.value < 0.9f && PlayerController.totalScore > 10) {
						emojisToLaunch.Add (bomb);
				}
		}

		IEnumerator EmojiLaunchParty ()
		{
				emojisToLaunch = new List<GameObject> (emojis);
				// The flag is checked only after each wait, so one more emoji can fire after party
				// mode ends.
				while (PlayerController.PartyMode) {
						yield return new WaitForSeconds (TimeToLaunch);
						LaunchEmoji (emojisToLaunch);
				}
				StartCoroutine ("EmojiLaunchMaster");
		}

		IEnumerator LaunchEmojiBulk ()
		{
				// i counts the emojis left, 5 to 9; launchHunted lies below it.
				int i = UnityEngine.Random.Range (5, 10);
		
				int launchHunted = 0;
		
				if (PowerupLauncher.hunterMode) {
						launchHunted = UnityEngine.Random.Range (0, i);
				}
		
				// Each wave fires tmpToLaunch+1 emojis, 4 or 5, at X -t, -t+2 … t, and always
				// finishes. With i at 7, waves of 4 take it to 3 and then to -1.
				while (i >= 0) {
						int tmpToLaunch = UnityEngine.Random.Range (3, 5);
			
						if (PowerupLauncher.hunterMode) {
								for (int x = 0; x <= tmpToLaunch; x++) {
										transform.position = new Vector3 (-tmpToLaunch + x * 2, transform.position.y, transform.position.z);
						
										// i steps down by one through every value to below zero,
										// so launchHunted is hit exactly once.
										if (i == launchHunted) {
												List<GameObject> hunterToLaunch = new List<GameObject> ();
												hunterToLaunch.Add (hunted);
												LaunchEmoji (hunterToLaunch);
								
												i -= 1;
										} else {
												LaunchEmoji (emojisToLaunch);
												i -= 1;
										}
								}
						} else {
								for (int x = 0; x <= tmpToLaunch; x++) {
										transform.position = new Vector3 (-tmpToLaunch + x * 2, transform.position.y, transform.position.z);
										LaunchEmoji (emojisToLaunch);
										i -= 1;
								}
						}
			
						yield return new WaitForSeconds (TimeToLaunch * 4);
				}
		
				yield return new WaitForEndOfFrame ();
				StartCoroutine ("EmojiLaunchMaster");
		}

		IEnumerator EmojiLaunchBombs ()
		{
				int i = UnityEngine.Random.Range (0, 3);
				// Outside hunter mode this leaves one emoji and one or two bombs.
				emojisToLaunch = new List<GameObject> ();
				refreshEmojiToLaunch (1);
				emojisToLaunch.Add (bomb);
			
				if (PowerupLauncher.hunterMode) {
						GameObject hunted = emojis
					.Where (obj => obj.name == PlayerControllerHunter.hunted [0].name)
					.SingleOrDefault ();
						emojisToLaunch.Add (hunted);
				}
		
				switch (i) {
				case 0:
						StartCoroutine ("LaunchEmojiStandard");
						break;
				case 1:
						StartCoroutine ("LaunchEmojiBulk");
						break;
				case 2:
						StartCoroutine ("EmojiLaunchLeftRight");
						break;
				default:
						StartCoroutine ("LaunchEmojiStandard");
						break;
				}
			
				// The pattern started above, not this coroutine, restarts the master.
				yield return new WaitForEndOfFrame ();
		}

		IEnumerator EmojiLaunchLeftRight ()
		{
				// Sweeps X between -5 and 5, two seconds per leg, while launching.
				transform.position = new Vector3 (-5, transform.position.y, transform.position.z);
				LeanTween.moveX (gameObject, 5, 2).setLoopPingPong ();
		
				if (PowerupLauncher.hunterMode) {
						int launchHunted = UnityEngine.Random.Range (0, (EmojiToLaunch + 1) / 2) * 2;
						for (int i = 0; i < EmojiToLaunch; i++) {
								yield return new WaitForSeconds (TimeToLaunch);
				
								if (i == launchHunted) {
										List<GameObject> hunterToLaunch = new List<GameObject> ();
										hunterToLaunch.Add (hunted);
										LaunchEmoji (hunterToLaunch);
								} else {
										LaunchEmoji (emojisToLaunch);
								}
								// The loop also increments i, so only about half of EmojiToLaunch
								// are fired; launchHunted is even, so it is reached.
								i += 1;
						}
				} else {
						for (int i = 0; i < EmojiToLaunch; i++) {
								yield return new WaitForSeconds (TimeToLaunch);
								LaunchEmoji (emojisToLaunch);
								i += 1;
						}
				}
		
				LeanTween.cancel (gameObject);
				StartCoroutine ("EmojiLaunchMaster");
		}

		IEnumerator LaunchEmojiStandard ()
		{
				if (PowerupLauncher.hunterMode) {
						// With EmojiToLaunch at 20, launchHunted is even, 0 to 18, and i visits 0,
						// 2 … 18: ten launches, including the hunted one.
						int launchHunted = UnityEngine.Random.Range (0, (EmojiToLaunch + 1) / 2) * 2;
						for (int i = 0; i < EmojiToLaunch; i++) {
								yield return new WaitForSeconds (TimeToLaunch);
				
								if (i == launchHunted) {
										List<GameObject> hunterToLaunch = new List<GameObject> ();
										hunterToLaunch.Add (hunted);
										LaunchEmoji (hunterToLaunch);
								} else {
										LaunchEmoji (emojisToLaunch);
								}
								i += 1;
						}
				} else {
						// The extra increment halves the count here too: EmojiToLaunch 5 fires at
						// i 0, 2 and 4.
						for (int i = 0; i < EmojiToLaunch; i++) {
								yield return new WaitForSeconds (TimeToLaunch);
								LaunchEmoji (emojisToLaunch);
								i += 1;
						}
				}
		
				StartCoroutine ("EmojiLaunchMaster");
		}

		void LaunchEmoji (List<GameObject> EmojiList)
		{
				Vector3 initialVelocity = new Vector3 (0, 0, 0);
				Vector3 initialAngularVelocity = new Vector3 (0, 0, 0);

				// GameObject.Find sees only active objects, so an active WaterMode object selects
				// the slow launch.
				if (this.isActiveAndEnabled && !GameObject.Find ("WaterMode")) {
						// Spin signs come from -1 raised to a random power from 0 to 9.
						initialAngularVelocity = new Vector3 (
					0,
					UnityEngine.Mathf.Pow (-1, UnityEngine.Random.Range (0, 10)) * Random.Range (0.125f, 0.25f),
					UnityEngine.Mathf.Pow (-1, UnityEngine.Random.Range (0, 10)) * Random.Range (0.125f, 0.25f)
				);
						// Launches nearly straight up at 13 to 17 units per second, with sideways
						// drift up to a tenth of that.
						initialVelocity = new Vector3 (UnityEngine.Random.Range (-0.1f, 0.1f), 1, 0) * Random.Range (13f, 17f);
				} else if (this.isActiveAndEnabled && GameObject.Find ("WaterMode")) {
						initialAngularVelocity = new Vector3 (
								UnityEngine.Random.Range (-0.5f, 0.5f),
								UnityEngine.Random.Range (-0.5f, 0.5f),
								UnityEngine.Random.Range (-0.5f, 0.5f)
						);
						// Upward speed is a tenth of normal, with spin on all axes.
						initialVelocity = new Vector3 (UnityEngine.Random.Range (-0.1f, 0.1f), 0.1f, 0) * Random.Range (13f, 17f);
				}

		
				if (this.isActiveAndEnabled) {
						int emojiIndex = Random.Range (0, EmojiList.Count);
						if (EmojiList [emojiIndex] != null) {
								GameObject tmp = Instantiate (EmojiList [emojiIndex], transform.position, transform.rotation);
								// Instantiate adds "(Clone)" to names; copying the prefab name
								// keeps the "bomb" checks working.
								tmp.name = EmojiList [emojiIndex].name;
				
								// In party mode the bomb instance still exists but gets no launch
								// velocity, sound or miss tracking.
								if (PlayerController.PartyMode && tmp.name == "bomb") {
										return;
								} else {
										Emoji emoji = tmp.GetComponent<Emoji> ();
										emoji.rb = tmp.GetComponent<Rigidbody> ();
										emoji.initialVelocity = initialVelocity;
										emoji.rb.velocity = emoji.initialVelocity;
										emoji.rb.angularVelocity = initialAngularVelocity;

										emoji.rb.transform.rotation = emoji.rb.transform.rotation * Quaternion.Euler (0, 90 + (Random.Range (-30f, 30f)), 0);

										AudioSwoosh.Play ();
				
										if (PowerupLauncher.hunterMode) {
												emojisToLaunch.Remove (tmp);
										}
				
										// In arcade mode, each non-bomb emoji costs a life if it
										// drops below y 7.
										if (GameObject.Find ("Player").GetComponent<PlayerControllerArcade> () && emoji.name != "bomb") {
												emoji.gameObject.AddComponent<ArcadeLoseLifeOnMiss> ();
										}
								}
						}
				}
		}
}
