/*
 * Drives the main menu. On start it hides the game canvas and bounces the mode buttons in. Unless
 * the player owns no_ads, it also shows a bottom banner ad and fetches a video ad; otherwise it
 * hides CatPromo. Each mode button clears preview, enables the game canvas, adds the matching
 * PlayerController component to Player and destroys the menu. OpenStore swaps the menu for the
 * StoreUI prefab.
 */
using UnityEngine;
using Heyzap;
using UnityEngine.SceneManagement;
using Soomla; using Soomla.Store;


public class MenuUI : MonoBehaviour
{
	public Canvas GameUICanvas;
	GameObject UIElement;

	public void TimeAttackModeStart() {
		PlayerController.preview = false;
		GameUICanvas.enabled = true;
		GameObject.Find("Player").AddComponent<PlayerControllerTimeAttack>();
		Destroy(gameObject);
			}
			public void ArcadeModeStart() {
		PlayerController.preview = false;
		GameUICanvas.enabled = true;
		GameObject.Find("Player").AddComponent<PlayerControllerArcade>();
		Destroy(gameObject);
			}
			public void TargetModeStart() {
				PlayerController.preview = false;
				GameUICanvas.enabled = true;
				GameObject.Find("Player").AddComponent<PlayerControllerHunter>();
				Destroy(gameObject);
			}
			void Start() {

				GameUICanvas = GameObject.Find("GameUI").GetComponent<Canvas>();
				GameUICanvas.enabled = false;

				if (StoreInventory.GetItemBalance("no_ads") < 1) {
						HZBannerShowOptions options = new HZBannerShowOptions
			{
				Position = "bottom"
			};
			HZBannerAd.ShowWithOptions(options); 
				} else {
						GameObject.Find("CatPromo").SetActive(false);
				}

				HZBannerAd.AdDisplayListener listener = delegate(string adState, string adTag){
			if("loaded".Equals(adState)){
				                // HZBannerAd ad is loaded
			}
			if("error".Equals(adState)){
				                // HZBannerAd request encountered an error
			}
			if("click".Equals(adState)){
				                // HZBannerAd will be clicked
			}
			};
			HZBannerAd.SetDisplayListener(listener);

				if (StoreInventory.GetItemBalance("no_ads") < 1) {
						HZVideoAd.Fetch();
						// Only players without no_ads, the same ones shown the bottom banner, get
						// the delayed 40-unit lift of the menu items.
						Invoke("MoveUpUI",1);
				}
				AnimateUI();
			}
		public void OpenStore() {
				GameUICanvas.enabled = false;
				Instantiate(Resources.Load("StoreUI") as GameObject);
				Destroy(gameObject);
		}

		void MoveUpUI() {
		string[] ui = new string[]
		{
			"CatPromo",
			"EmojiSamuraiLogo",
			"EmojiPacks",
			"HunterMode",
			"ArcadeMode",
			"TimeAttackMode"
		};
		foreach (string s in ui) {
				// Names that are not found are skipped here, unlike in AnimateUI, which expects
				// all four of its elements to exist.
				if (GameObject.Find(s)) {
						LeanTween.moveY(GameObject.Find(s).gameObject, GameObject.Find(s).gameObject.transform.position.y+40f, 0.5f);
				}
		}
		}
		void AnimateUI() {
string[] ui = new string[]
		{
			"EmojiSamuraiLogo",
			"HunterMode",
			"ArcadeMode",
			"TimeAttackMode"
		};	
		foreach(string s in ui) {
				LeanTween.cancel(GameObject.Find(s).gameObject);
				UIElement = GameObject.Find(s);
				// Starting from zero scale, each element bounces up after 0.125 s to full size, or
				// to 0.85 while ads are shown.
				UIElement.gameObject.transform.localScale = new Vector3(0,0,0);
				Vector3 to = new Vector3(1,1,1);

				if (StoreInventory.GetItemBalance("no_ads") < 1) {
						to = new Vector3(0.85f,0.85f,0.85f);
				}
				LeanTween.scale(GameObject.Find(s).gameObject, to, .5f).setEase(LeanTweenType.easeInOutBounce).setDelay(0.125f);
		}
		}
}
