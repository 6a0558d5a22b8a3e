/*
 * Runs the in-app store screen through Soomla's StoreInventory. Buy buttons request items by id,
 * and CheckPurchases polls every half second, turning off the button of each item already owned
 * (balance 1). Closing the store rebuilds the emoji pools from prefabs under
 * Resources/emoji_pack_category/<pack>, sorts them into regular and special by name, and hands
 * them to EmojiLauncher and PowerupLauncher before destroying the store object. Preview closes
 * with a single pack and switches on preview mode, while a normal close uses every owned pack and
 * adds the bomb. The game UI canvas is hidden while the store is open and turned back on when it
 * closes.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Soomla.Store;
using Soomla.Store.Example;

public class StoreUI : MonoBehaviour
{
    public Canvas GameUICanvas;
    void Start(){
        // Polling starts at once and repeats every 0.5 s, so the buttons follow purchases and
        // restores without any purchase callback.
        InvokeRepeating("CheckPurchases", 
                    0.0f,0.5f);
        GameUICanvas = GameObject.Find("GameUI").GetComponent<Canvas>();
        // Emojis are LeanTweened from the start and if the store is opened right away, they might stay permanently hidden
        GameUICanvas.enabled =false;
        
    }

    public void PreviewEmojiPack(string pack_id)
    {
        if(GameObject.Find("MenuUI")){
            Destroy(GameObject.Find("MenuUI").gameObject);
        }
        CloseStoreUIPreview(pack_id);
        // The preview runs as Time Attack; with PlayerController.preview set, PowerupLauncher
        // launches specials on a fixed 5 s gap.
        GameObject.FindGameObjectWithTag("Player").AddComponent<PlayerControllerTimeAttack>().preview = true;
    }

    public void BuyNoAds()
    {
        StoreInventory.BuyItem("no_ads");
    }

    public void BuyAll()
    {
        StoreInventory.BuyItem("unlock_all");
    }

    public void BuyPack1(){
        StoreInventory.BuyItem("emoji_pack_1");
    }

    public void BuyPack2()
    {
        StoreInventory.BuyItem("emoji_pack_2");
    }
    public void BuyPack3()
    {
        StoreInventory.BuyItem("emoji_pack_3");
    }
        public void BuyPack4()
    {
        StoreInventory.BuyItem("emoji_pack_4");
    }

    /// <summary>
    /// Takes back one of each pack and of no_ads, but not unlock_all, then refreshes the buttons
    /// straight away rather than waiting for the next poll.
    /// </summary>
    public void ClearPurchases(){
        StoreInventory.TakeItem("no_ads", 1);
        StoreInventory.TakeItem("emoji_pack_1", 1);
        StoreInventory.TakeItem("emoji_pack_2", 1);
        StoreInventory.TakeItem("emoji_pack_3", 1);
        StoreInventory.TakeItem("emoji_pack_4", 1);
        CheckPurchases();
    }

    /// <summary>
    /// With the default empty pack_id, this loads every owned pack instead of one.
    /// </summary>
    private void CloseStoreUIPreview(string pack_id = "")
    {
        PlayerController.preview = true;
        List<GameObject> emojisRegular = new List<GameObject>();
        List<GameObject> emojisSpecial = new List<GameObject>();
        if(pack_id != string.Empty){
            List<GameObject> emojisInPack = new List<GameObject>();
            emojisInPack = Resources.LoadAll<GameObject>("emoji_pack_category/" + pack_id).ToList();                
            foreach(GameObject emoji in emojisInPack){
                // Prefabs whose name contains "sliced" go into neither list; of the rest, names
                // containing "special" become powerups and the others regular emojis.
                if ((!emoji.name.Contains("sliced")) && (!emoji.name.Contains("special")))
                {
                    emojisRegular.Add(emoji);
                }
                else if ((!emoji.name.Contains("sliced")) && (emoji.name.Contains("special")))
                {
                    emojisSpecial.Add(emoji);
                }
            }
        }
        else{
            // A pack counts as owned only when its balance is exactly 1.
            List<string> packNames = FCStoreAssets.EMOJI_PACK_CATEGORY.GoodItemIds;

            List<GameObject> emojisInPack = new List<GameObject>();

            foreach(string packName in packNames){            
                if (StoreInventory.GetItemBalance(packName) == 1)
                {
                    emojisInPack = Resources.LoadAll<GameObject>("emoji_pack_category/" + packName).ToList();                
                    foreach(GameObject emoji in emojisInPack){
                        if ((!emoji.name.Contains("sliced")) && (!emoji.name.Contains("special")))
                        {
                            emojisRegular.Add(emoji);
                        }
                        else if ((!emoji.name.Contains("sliced")) && (emoji.name.Contains("special")))
                        {
                            emojisSpecial.Add(emoji);
                        }
                    }
                }
            }
        }
        
        // Both launchers get new list objects, which replace whatever pools they held before.
        PowerupLauncher.emojis = emojisSpecial;
        GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis = emojisRegular;
        GameUICanvas.enabled = true;
        // Destroying the store object also ends its repeating CheckPurchases invoke.
        Destroy(this.gameObject);
    }

    public void CloseStoreUI()
    {
        List<GameObject> emojisRegular = new List<GameObject>();
        List<GameObject> emojisSpecial = new List<GameObject>();
        List<string> packNames = FCStoreAssets.EMOJI_PACK_CATEGORY.GoodItemIds;

        List<GameObject> emojisInPack = new List<GameObject>();

        foreach(string packName in packNames){            
            if (StoreInventory.GetItemBalance(packName) == 1)
            {
                emojisInPack = Resources.LoadAll<GameObject>("emoji_pack_category/" + packName).ToList();                
                foreach(GameObject emoji in emojisInPack){
                    if ((!emoji.name.Contains("sliced")) && (!emoji.name.Contains("special")))
                    {
                        emojisRegular.Add(emoji);
                    }
                    else if ((!emoji.name.Contains("sliced")) && (emoji.name.Contains("special")))
                    {
                        emojisSpecial.Add(emoji);
                    }
                }
            }
        }
        // Only the normal close adds the bomb prefab to the regular pool; preview pools never
        // contain it.
        GameObject bomb = Resources.Load("bomb") as GameObject;
        emojisRegular.Add(bomb);
        PowerupLauncher.emojis = emojisSpecial;
        GameObject.Find("EmojiLauncher").GetComponent<EmojiLauncher>().emojis = emojisRegular;
        // Goes back to the retry screen if one exists; otherwise it creates the menu, unless one
        // is already there.
        if(GameObject.Find("RetryUI")){
            GameObject.Find("RetryUI").GetComponent<Canvas>().enabled = true;
        }
        else if(!GameObject.Find("MenuUI")){
            GameObject newUI = Instantiate(Resources.Load("MenuUI") as GameObject);
            newUI.name = "MenuUI";
        }
        GameUICanvas.enabled = true;
        Destroy(this.gameObject);
    }


    public void RestorePurchases(){
        Debug.Log("DEBUG ******: RESTORING PURCHASES");
        // Restored items change the inventory balances, and the 0.5 s poll then updates the
        // buttons.
        SoomlaStore.RestoreTransactions();
    }

    void CheckPurchases(){
        if (StoreInventory.GetItemBalance("unlock_all") == 1){
            GameObject.Find("BuyUnlockAll").GetComponent<UnityEngine.UI.Button>().interactable = false;
        } else{
            GameObject.Find("BuyUnlockAll").GetComponent<UnityEngine.UI.Button>().interactable =true;
        }

        if (StoreInventory.GetItemBalance("emoji_pack_1") == 1){
            GameObject.Find("BuyWeatherPack").GetComponent<UnityEngine.UI.Button>().interactable = false;
        } else{
            GameObject.Find("BuyWeatherPack").GetComponent<UnityEngine.UI.Button>().interactable =true;
        }

        if (StoreInventory.GetItemBalance("emoji_pack_2") == 1){
            GameObject.Find("BuyAnimalPack").GetComponent<UnityEngine.UI.Button>().interactable = false;
        } else{
            GameObject.Find("BuyAnimalPack").GetComponent<UnityEngine.UI.Button>().interactable =true;
        }

        if (StoreInventory.GetItemBalance("emoji_pack_3") == 1){
            GameObject.Find("BuyFruitPack").GetComponent<UnityEngine.UI.Button>().interactable = false;
        } else{
            GameObject.Find("BuyFruitPack").GetComponent<UnityEngine.UI.Button>().interactable =true;
        }
        if (StoreInventory.GetItemBalance("emoji_pack_4") == 1){
            GameObject.Find("BuyUnderwaterPack").GetComponent<UnityEngine.UI.Button>().interactable = false;
        } else{
            GameObject.Find("BuyUnderwaterPack").GetComponent<UnityEngine.UI.Button>().interactable =true;
        }
    }

}
