/*
 * Runs the game-over screen: on start it shows the final score and a random score-banded taunt,
 * then, unless the no_ads item is owned, raises two buttons clear of a bottom banner, shows a
 * full-screen ad once at least four rounds have been played, and shows the banner. Its public
 * methods are button handlers that go back to the menu, retry the last mode, open the leaderboard
 * or store, or buy no_ads and poll until the inventory holds it. The movedUp flag is shared by
 * Start and the banner listener so the buttons move only once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Soomla.Store;
using UnityEngine.SocialPlatforms;

public class RetryUI : MonoBehaviour {

	private void Start(){
		//Set Final Score
		GameObject.Find("FinalScore").GetComponent<Text> ().text = PlayerController.totalScore.ToString();
		string sledgeMessage = getSledgeMessage (PlayerController.totalScore);
		if (sledgeMessage != null) {
			GameObject.Find ("SledgeMessage").GetComponent<Text> ().text = sledgeMessage;
		} else {
			// A null message means no band matched, which happens for a negative score.
			GameObject.Find ("SledgeMessage").GetComponent<Text> ().text = "Keep on slicing!";
		}

		if (StoreInventory.GetItemBalance ("no_ads") < 1) {
			MoveUpUI ();
		} else {
			GameObject.Find ("CatPromo").SetActive (false);
		}

		if (PlayerController.PlayedRounds >= 4 && StoreInventory.GetItemBalance ("no_ads") < 1) {
			if (Heyzap.HZVideoAd.IsAvailable() == true){
				Heyzap.HZVideoAd.Show();
				// Fetch right after Show loads the next video so one can be ready at a later game
				// over.
				Heyzap.HZVideoAd.Fetch();
			}
			else {
				Heyzap.HZInterstitialAd.Show();
			}
			// Resetting the counter means the next full-screen ad needs at least four more rounds.
			PlayerController.PlayedRounds = 0;
			ReloadBannerAd ();

			//clears all unused assets in memory (things that are not currently being instantiated)
			Resources.UnloadUnusedAssets();
		}
		if (StoreInventory.GetItemBalance ("no_ads") < 1) {
			Heyzap.HZBannerAd.ShowWithOptions(new Heyzap.HZBannerShowOptions(){ Position = "bottom" });
		}
	}

	public void RestartGame () {
		GameObject MenuUI = Instantiate (Resources.Load ("MenuUI") as GameObject);
		// Instantiate appends "(Clone)" to the name, so renaming keeps the object findable as
		// "MenuUI".
		MenuUI.name="MenuUI";
		Destroy (gameObject);
	}

	public void RetryGame() {
		// Preview is cleared before the controller is added, so the new round starts as a real
		// game.
		PlayerController.preview = false;
		switch(PlayerController.lastMode) {
		case "arcade":
			GameObject.Find ("Player").AddComponent<PlayerControllerArcade> ();
			break;
		case "hunter":
			GameObject.Find ("Player").AddComponent<PlayerControllerHunter> ();
			break;
		case "timeattack":
			GameObject.Find ("Player").AddComponent<PlayerControllerTimeAttack> ();
			break;
		// An unknown or null lastMode also lands here, so retry falls back to arcade.
		default:
			GameObject.Find ("Player").AddComponent<PlayerControllerArcade> ();
			break;
		}
		Destroy (gameObject);
	}

	public void ShowLeaderboardUI() {
		Social.ShowLeaderboardUI ();
	}

	public void BuyNoAds() {
		StoreInventory.BuyItem ("no_ads");
		// Polling starts after half a second and repeats every half second until CheckNoAdPurchase
		// sees the item; if the purchase never completes, it keeps polling while this object
		// lives.
		InvokeRepeating ("CheckNoAdPurchase", 0.5f, 0.5f);
	}

	/// <summary>
	/// Polled after BuyNoAds until the purchase lands; then the banner goes and CatPromo hides, as Start does for an owner.
	/// </summary>
	void CheckNoAdPurchase() {
		if (StoreInventory.GetItemBalance ("no_ads") >= 1) {
			CancelInvoke ("CheckNoAdPurchase");
			Heyzap.HZBannerAd.Destroy ();
			GameObject.Find ("CatPromo").SetActive (false);
		}
	}

	public void OpenStore() {
		Instantiate (Resources.Load ("StoreUI") as GameObject);
		// Only the canvas is disabled, so this object and its state stay in the scene under the
		// store.
		gameObject.GetComponent<Canvas> ().enabled = false;
	}

	public string getSledgeMessage(int totalScore) {
		Dictionary<int,List<string>> sledgeMessages = new Dictionary <int,List<string>> ();

		List<string> messageAlmost0to5 = new List<string>(new string[] { "How is that even possible?", "That is quite an achievement.", "Hmm. Did you read the manual?", "This game isn't even that hard!", "Oh come on now!"});
		List<string> message0to40 = new List<string>(new string[] { "You bring shame to the village!", "The emoji are laughing at you.", "You slice a great deal of nothing.", "Your sensei shakes his head.", "Oh dear.  That was embarrassing.", "Emoji feel no pain.  Slice 'em!", "You can do better than that.", "Consider yourself not-a-samurai.", "It seems you need more training."});
		List<string> message0to250 = new List<string>(new string[] { "The Emoji are still laughing.", "Do not let the Emoji win!", "Roses are red, Emoji are.. sliced!", "Your mission is to slicey slicey!", "Be at one with the sword.", "Keep dreaming, keep slicing.", "Trump: Emojis must be sliced!", "Believe in slice at first sight.", "Spare no Emoji!", "Life is too short not to slice.", "Love the Emoji. Slice the Emoji.", "Fear not the Emoji horde.", "Unleash your inner Emoji rage!", "Victory goes to the slicer.", "Fear the poo Emoji. He stinks.", "Free your mind.  Slice the Emoji.", "Be a Samurai.  Reach the sky.", "The best Emoji is a sliced Emoji.", "He who conquers Emojis is mighty.", "Insanity: not slicing enough Emoji."});
		List<string> message250to500 = new List<string>(new string[] { "Who is awesome? You are.", "Calm, but alert.  Smooth, but sharp.", "The Emoji quake when you walk.", "You are the storm the Emoji fear!", "You are an Emoji's worst nighmare.", "You are one hot slice-o-matic!", "Methinks you are slicing too much.", "Impressive.  Most impressive.", "You, warrior, are too saucy.", "Your presence makes me feel safe.", "You may now dance in the rain.", "Nothing succeeds like success.", "That was pure Emojicide!"});
		List<string> message500plus = new List<string>(new string[] { "The pupil has become the master.", "Please tell us your secret."});

		sledgeMessages.Add (5, messageAlmost0to5);
		sledgeMessages.Add (40, message0to40);
		sledgeMessages.Add (250, message0to250);
		sledgeMessages.Add (500, message250to500);
		sledgeMessages.Add (int.MaxValue, message500plus);

		// Each key is a band's upper bound and the previous key its lower bound, starting at 0.
		int start = 0;
		int setMessageKey = 0;
		foreach(KeyValuePair<int, List<string>> kvp in sledgeMessages)
		{
			// Bounds are inclusive on both ends and a later match overwrites an earlier one, so a
			// score on a shared boundary takes the higher band; if entries come in the order
			// added, 0 picks the 5 pool, 40 picks the 250 pool and 600 picks the int.MaxValue
			// pool.
			if (totalScore <= kvp.Key && totalScore >= start) {
				setMessageKey = kvp.Key;
			}
			start = kvp.Key;
		}
		if (setMessageKey > 0) {
			List<string> messagePool = sledgeMessages [setMessageKey];
			// The integer Random.Range excludes its upper bound, so any index in the pool can be
			// chosen.
			string message = messagePool [UnityEngine.Random.Range (0, messagePool.Count)];
			return message;
		} else {
			return null;
		}
	}

	/// <summary>
	/// Set by the first MoveUpUI call so a later call leaves the buttons where they are.
	/// </summary>
	private bool movedUp = false;

	private void MoveUpUI() {
		// Start and the banner's "loaded" both call this, so the buttons are raised only once.
		if (movedUp) {
			return;
		}
		movedUp = true;
		string[] moveButtons = { "CatPromo", "EmojiPacks" };
		for (int i = 0; i < moveButtons.Length; i++) {
			// Raises each button by 40 units so it sits above the bottom banner.
			GameObject.Find (moveButtons [i]).transform.position = GameObject.Find (moveButtons [i]).transform.position + new Vector3 (0, 40, 0);
		}
	}

	private void ReloadBannerAd() {
		// Removing the current banner first means only the freshly requested one is shown.
		Heyzap.HZBannerAd.Destroy ();
		if (StoreInventory.GetItemBalance ("no_ads") < 1) {
			Heyzap.HZBannerAd.ShowWithOptions (new Heyzap.HZBannerShowOptions () { Position = "bottom" });
		}
		// Only "loaded" acts, raising the buttons once a banner is actually on screen; "error" and
		// "click" do nothing.
		Heyzap.HZBannerAd.AdDisplayListener listener = delegate (string adState, string adTag) {
			if (adState == "loaded") {
				MoveUpUI ();
			}
			if (adState == "error") {
			}
			if (adState == "click") {

			}

		};
		Heyzap.HZBannerAd.SetDisplayListener (listener);
	}
}
