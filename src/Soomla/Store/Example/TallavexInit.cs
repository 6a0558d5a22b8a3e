/*
 * Boots the app and store. On start it launches Heyzap ads, keeps this object across scenes,
 * subscribes to Soomla store and profile events and initialises the store with FCStoreAssets. Once
 * the store reports ready, it additively loads Level 1-1, grants starting items and sorts the
 * owned packs' prefabs into normal and special emoji. It then polls until the level's
 * PowerupLauncher exists, hands those lists over and unloads GameStart.
 */
using Soomla.Profile;
using Soomla.Store;
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using System.IO;
using System.Linq;
using System.Net;
using Heyzap;
using System.Collections.Generic;
using Facebook.Unity;
using GooglePlayGames;

namespace Soomla.Store.Example
{
  public class TallavexInit : MonoBehaviour
  {

    /// <summary>
    /// Non-sliced, non-special prefabs of loaded packs, handed to EmojiLauncher once the level is
    /// found.
    /// </summary>
    private List<GameObject> ownedEmoji = new List<GameObject>();
    /// <summary>
    /// Prefabs whose names contain special but not sliced, handed to PowerupLauncher.emojis.
    /// </summary>
    private List<GameObject> ownedSpecialEmoji = new List<GameObject>();

    public void onGoodBalanceChanged(VirtualGood good, int balance, int amountAdded)
    {
      SoomlaUtils.LogDebug("TAG", good.ID + " now has a balance of " + balance);
    }

    public static void onLoginFinished(UserProfile userProfileJson, bool autoLogin, string payload)
    {
      SoomlaUtils.LogDebug("TAG", "Logged in as: " + userProfileJson.toJSONObject().print(false));
    }

    public void onGrowInsightsInitialized()
    {
      Debug.Log("Grow insights has been initialized.");
    }

    void Awake()
    {
      // Keeps the screen from dimming or sleeping while playing.
      Screen.sleepTimeout = SleepTimeout.NeverSleep;
      Application.targetFrameRate = 120;
    }
    void Start()
    {

      HeyzapAds.Start("YOUR_HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);

      // Keeps this object and its event handlers alive as scenes load and unload, so store
      // callbacks still reach it.
      DontDestroyOnLoad(transform.gameObject);

      StoreEvents.OnGoodBalanceChanged += onGoodBalanceChanged;
      StoreEvents.OnSoomlaStoreInitialized += onSoomlaStoreInitialized;
      StoreEvents.OnItemPurchased += onItemPurchased;
      ProfileEvents.OnLoginFinished += onLoginFinished;

      // Handlers are attached before this call so events raised during initialisation reach them.
      SoomlaStore.Initialize(new FCStoreAssets());
      SoomlaProfile.Initialize();
    }

    public void StartGame()
    {
      SceneManager.LoadScene("Level 1-1", LoadSceneMode.Additive);
    }

    public void onCurrencyBalanceChanged(VirtualCurrency virtualCurrency, int balance, int amountAdded)
    {
    }

    public void onItemPurchased(PurchasableVirtualItem pvi, string payload)
    {

      // Runs for every purchase: any purchase grants no_ads when the player has none yet, and
      // unlock_all also triggers GiveAll.
      if (StoreInventory.GetItemBalance("no_ads") == 0)
      {
        StoreInventory.GiveItem("no_ads", 1);
      }
      if (pvi.ID == "unlock_all")
      {
        this.GiveAll();
      }
    }

    public void onSoomlaStoreInitialized()
    {
      this.StartGame();
      if (StoreInventory.GetItemBalance("emoji_pack_default") == 0)
      {
        StoreInventory.GiveItem("emoji_pack_default", 1);
      }
      if (StoreInventory.GetItemBalance("unlock_all") == 1)
      {
        this.GiveAll();
      }
      List<string> prefabs = FCStoreAssets.EMOJI_PACK_CATEGORY.GoodItemIds;
      if (!prefabs.Contains("emoji_pack_default"))
      {
        prefabs.Add("emoji_pack_default");
      }

      foreach (string prefab in prefabs)
      {
        // A pack is loaded when its balance is exactly 1, or when it is the default pack, whatever
        // its balance.
        if (StoreInventory.GetItemBalance(prefab) == 1 || prefab == "emoji_pack_default")
        {
          List<GameObject> thesePrefabs = Resources.LoadAll<GameObject>("emoji_pack_category/" + prefab).ToList();
          foreach (GameObject thisPrefab in thesePrefabs)
          {
            // A name containing sliced is skipped in both branches, so a prefab named with both
            // sliced and special lands in neither list.
            if (!thisPrefab.name.Contains("sliced") && !thisPrefab.name.Contains("special"))
            {

              ownedEmoji.Add(thisPrefab);

            }
            else
            {
              if (!thisPrefab.name.Contains("sliced") && thisPrefab.name.Contains("special"))
              {

                ownedSpecialEmoji.Add(thisPrefab);

              }
            }
          }


        }
      }
      StartCoroutine("CheckLevelIsLoaded");

      // GetResponse waits synchronously up to the 5000 ms timeout; the result is used only for a
      // log line.
      string htmlText = GetHtmlFromUri("http://google.com");
      if (htmlText == string.Empty)
      {
        Debug.Log("*** DEBUG: No internet connection available, starting game with local store initialised.");
      }
    }
    public void onUnexpectedStoreError(int errorCode)
    {
      SoomlaUtils.LogError("ExampleEventHandler", "error with code: " + errorCode);
    }

    /// <summary>
    /// Returns the first 80 characters read from a 2xx response body, or empty on any exception or
    /// other status; the check accepts 200 to 298.
    /// </summary>
    public string GetHtmlFromUri(string resource)
    {
      string html = string.Empty;
      HttpWebRequest req = (HttpWebRequest)WebRequest.Create(resource);
      req.Timeout = 5000;

      try
      {
        using (HttpWebResponse resp = (HttpWebResponse)req.GetResponse())
        {

          bool isSuccess = (int)resp.StatusCode < 299 && (int)resp.StatusCode >= 200;
          if (isSuccess)
          {
            using (StreamReader reader = new StreamReader(resp.GetResponseStream()))
            {
              //We are limiting the array to 80 so we don't have
              //to parse the entire html document
              char[] cs = new char[80];
              reader.Read(cs, 0, cs.Length);
              foreach (char ch in cs)
              {
                html += ch;
              }
            }
          }
        }
      }
      catch
      {
        return string.Empty;
      }
      return html;
    }

    private void OnApplicationPause(bool pauseStatus)
    {
      if (!pauseStatus)
      {
        // App resume.
        if (FB.IsInitialized)
        {
          // On resume, logs an app activation with the Facebook SDK once it is initialised.
          FB.ActivateApp();
        }
      }
    }

    /// <summary>
    /// Each pass that finds no PowerupLauncher waits one second and starts a fresh copy by name, so
    /// the check repeats until the level is in.
    /// </summary>
    private IEnumerator CheckLevelIsLoaded()
    {

      // if PowerupLauncher exists the scene is loaded
      if (GameObject.Find("PowerupLauncher"))
      {
        PowerupLauncher.emojis = ownedSpecialEmoji;
        GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis = ownedEmoji;
        SceneManager.UnloadScene("GameStart");
      }
      else
      {
        yield return new WaitForSeconds(1.0f);
        StartCoroutine("CheckLevelIsLoaded");
      }
      yield return new WaitForEndOfFrame();

    }

    /// <summary>
    /// Grants no_ads and packs 1 through 10, one of each, added to any existing balance.
    /// </summary>
    private void GiveAll()
    {
      StoreInventory.GiveItem("no_ads", 1);
      StoreInventory.GiveItem("emoji_pack_1", 1);
      StoreInventory.GiveItem("emoji_pack_2", 1);
      StoreInventory.GiveItem("emoji_pack_3", 1);
      StoreInventory.GiveItem("emoji_pack_4", 1);
      StoreInventory.GiveItem("emoji_pack_5", 1);
      StoreInventory.GiveItem("emoji_pack_6", 1);
      StoreInventory.GiveItem("emoji_pack_7", 1);
      StoreInventory.GiveItem("emoji_pack_8", 1);
      StoreInventory.GiveItem("emoji_pack_9", 1);
      StoreInventory.GiveItem("emoji_pack_10", 1);
    }
  }
}
