/*
 * Drives the main menu while GameData.gameState is GAMEMENU. Each frame it polls the menu buttons
 * through GameData.hitGuiTexture and acts on the first one hit: it opens a store page, toggles
 * sound, buys or selects a map, or calls the Android bridge to rate, show more games or open the
 * exit dialog. Store transitions set GameData.gameState and Store.storeState, hide menuObj, show
 * storeObj, and broadcast switchStore and buttonClick. The labels and the selected gun icon are
 * refreshed once per menu visit, guarded by bInit, which any other game state resets. The map lock
 * overlays in unlocks follow GameData.mapBActivate.
 */
using UnityEngine;

public class MenuSniper : MonoBehaviour
{
    /// <summary>
    /// Root objects of the menu page; switchPage deactivates all of them when the menu opens a
    /// store page.
    /// </summary>
    public GameObject[] menuObj;
    public GameObject[] mainGameObj;
    /// <summary>
    /// Root objects of the store page; switchPage activates all of them after the menu objects are
    /// turned off.
    /// </summary>
    public GameObject[] storeObj;
    public GUITexture settingTexture;
    public GUITexture addMedicalTexture;
    public GUITexture addCoinsTexture;
    public GUITexture switchWeaponsTexture;
    public GUITexture modeTexture;
    public GUITexture soundOpenTexture;
    public GUITexture soundCloseTexture;
    public GUITexture rateTexture;
    /// <summary>
    /// Index 0 selects curMap 2, index 1 selects curMap 1 and index 2 selects curMap 3; only
    /// indices 1 and 2 check a purchase before selecting their map.
    /// </summary>
    public GUITexture[] mapsTexture;
    public UILabel medicalCount;
    public UILabel coinsCount;
    public UILabel mode;
    /// <summary>
    /// False until the first GAMEMENU frame of a menu visit, and cleared in Update whenever the
    /// state is anything else, so every return to the menu refreshes the labels once.
    /// </summary>
    private bool bInit = false;
    public GUITexture[] gunsTexture;
    /// <summary>
    /// Lock overlays in pairs: entries 0 and 1 belong to map index 1, entries 2 and 3 to map index
    /// 2, so the array needs at least four elements.
    /// </summary>
    public GameObject[] unlocks;
    public GUITexture exitTexture,moreTexture;
    /// <summary>
    /// Syncs the lock overlays to saved map purchases, then schedules showAdmobT four seconds later
    /// through Invoke, which finds the method by its name string.
    /// </summary>
    void Start()
    {
        showLock();
		Invoke("showAdmobT",4);
    }
	/// <summary>
	/// Same four-second delayed ad request as Start, for other scripts to call.
	/// </summary>
	public void showAdmob(){
		Invoke("showAdmobT",4);
	}
	public void showAdmobT(){
		U3dCallAndroid.showAdmob ();
	}
    /// <summary>
    /// Shows each pair of lock overlays while its map is not activated and hides it once
    /// GameData.mapBActivate reports it bought; entry 0 of mapBActivate is never read here.
    /// </summary>
    public void showLock()
    {
        if (GameData.mapBActivate[1])
        {
            unlocks[0].SetActiveRecursively(false);
            unlocks[1].SetActiveRecursively(false);
        }
        else
        {
            unlocks[0].SetActiveRecursively(true);
            unlocks[1].SetActiveRecursively(true);
        }
        if (GameData.mapBActivate[2])
        {
            unlocks[2].SetActiveRecursively(false);
            unlocks[3].SetActiveRecursively(false);
        }
        else
        {
            unlocks[2].SetActiveRecursively(true);
            unlocks[3].SetActiveRecursively(true);
        }
    }
    /// <summary>
    /// Only GAMEMENU does work, and the else-if chain acts on at most one button per frame.
    /// </summary>
    void Update()
    {
        switch (GameData.gameState)
        {
            case GameState.GAMEMENU:
                {
                    // One-time refresh per menu visit: counts, mode text, and only the icon at
                    // GameData.curSelectedGun left active, so curSelectedGun must be a valid index
                    // into gunsTexture.
                    if (!bInit)
                    {
                        medicalCount.text = "" + GameData.medicalCount;
                        coinsCount.text = "" + GameData.coinCount;
                        mode.text = "Mode:" + GameData.curMode;

                        foreach (GUITexture t in gunsTexture)
                        {
                            t.gameObject.SetActiveRecursively(false);
                        }
                        gunsTexture[GameData.curSelectedGun].gameObject.SetActiveRecursively(true);
                        showLock();
                        bInit = true;
                    }
                    // The sound icons are synced every frame, so a toggle below shows up on the
                    // next frame.
                    if (GameData.isSound)
                    {
                        soundOpenTexture.gameObject.SetActiveRecursively(true);
                        soundCloseTexture.gameObject.SetActiveRecursively(false);

                    }
                    else
                    {
                        soundOpenTexture.gameObject.SetActiveRecursively(false);
                        soundCloseTexture.gameObject.SetActiveRecursively(true);

                    }
                    // Setting gameState to GAMESTORE makes the next Update fall into the default
                    // case and clear bInit. The switchStore broadcast carries GAMEMENU as its
                    // argument.
                    if (GameData.hitGuiTexture(settingTexture))
                    {
                        GameData.gameState = GameState.GAMESTORE;
                        Store.storeState = StoreState.StoreSetting;
                        switchPage(menuObj, storeObj);
                        Messenger<GameState>.Broadcast("switchStore", GameState.GAMEMENU);
                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(addMedicalTexture))
                    {
                        GameData.gameState = GameState.GAMESTORE;
                        Store.storeState = StoreState.StoreMedical;
                        switchPage(menuObj, storeObj);
                        Messenger<GameState>.Broadcast("switchStore", GameState.GAMEMENU);
                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(addCoinsTexture))
                    {
                        GameData.gameState = GameState.GAMESTORE;
                        Store.storeState = StoreState.StoreCoins;
                        switchPage(menuObj, storeObj);
                        Messenger<GameState>.Broadcast("switchStore", GameState.GAMEMENU);
                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(switchWeaponsTexture))
                    {
                        gotoStoreWP();
                    }
                    else if (GameData.hitGuiTexture(modeTexture))
                    {//store setting...
                        GameData.gameState = GameState.GAMESTORE;
                        Store.storeState = StoreState.StoreSetting;
                        switchPage(menuObj, storeObj);
                        Messenger<GameState>.Broadcast("switchStore", GameState.GAMEMENU);
                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(soundOpenTexture))
                    {
                        GameData.isSound = !GameData.isSound;

                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(soundCloseTexture))
                    {
                        GameData.isSound = !GameData.isSound;

                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(mapsTexture[1]))
                    {
                        // A locked map is offered through GameData.ClickBuy(1, 10000). A positive
                        // return saves the unlock and hides its overlays at once. The frame
                        // returns either way, so the map is only entered on a later click.
                        if (!GameData.mapBActivate[1])
                        {
                            int addvalue = GameData.ClickBuy(1, 10000);
                            if (addvalue > 0)
                            {
                                GameData.saveMapBActivate(1, true);
                                unlocks[0].SetActiveRecursively(false);
                                unlocks[1].SetActiveRecursively(false);
                            }

                            return;
                        }
                        // Unlocked: record the map, its look-down flag and its default level, then
                        // go to the weapons store.
                        GameData.curMap = 1;
                        GameData.bLookDownMap = true;
                        GameData.level_DefaultMode = GameData.level_DefaultMode_MAP1;
                        gotoStoreWP();
                        // Returning here also skips the Escape check below for this frame.
                        return;
                    }
                    else if (GameData.hitGuiTexture(mapsTexture[0]))
                    {
                        // mapsTexture[0] needs no purchase check and selects map 2.
                        GameData.curMap = 2;
                        GameData.bLookDownMap = true;
                        GameData.level_DefaultMode = GameData.level_DefaultMode_MAP2;
                        gotoStoreWP();
                        return;

                    }
                    else if (GameData.hitGuiTexture(mapsTexture[2]))
                    {
                        if (!GameData.mapBActivate[2])
                        {

                            int addvalue = GameData.ClickBuy(1, 10000);
                            if (addvalue > 0)
                            {
                                GameData.saveMapBActivate(2, true);
                                unlocks[2].SetActiveRecursively(false);
                                unlocks[3].SetActiveRecursively(false);
                            }
                            return;
                        }
                        GameData.curMap = 3;
                        // Of the three maps, only map 3 sets bLookDownMap to false.
                        GameData.bLookDownMap = false;
                        GameData.level_DefaultMode = GameData.level_DefaultMode_MAP3;
                        gotoStoreWP();
                        return;
                    }
                    else if (GameData.hitGuiTexture(rateTexture))
                    {
                        U3dCallAndroid.rateGame();
                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(exitTexture))
                    {
                        U3dCallAndroid.showAllAds();
                        U3dCallAndroid.OpenExitDialog();
                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(moreTexture))
                    {
                        U3dCallAndroid.ShowMoreGame();
                        Messenger.Broadcast("buttonClick");
                    } 
                    
                    // Escape is checked after the button chain, so it also fires in a frame where
                    // a non-map button was hit. It is ignored while GameData.bDesc is set.
                    if (Input.GetKeyDown(KeyCode.Escape) == true && !GameData.bDesc)
                    {
                        U3dCallAndroid.showAllAds();
                        U3dCallAndroid.OpenExitDialog();
                    }
                } break;
            default:
                {
                    // Any state other than GAMEMENU arms the one-time refresh for the next menu
                    // visit.
                    bInit = false;
                } break;
        }

    }

    /// <summary>
    /// Shared path to the weapons page of the store, used by the weapons button and by selecting an
    /// unlocked map.
    /// </summary>
    public void gotoStoreWP()
    {
        GameData.gameState = GameState.GAMESTORE;
        Store.storeState = StoreState.StoreWeapons;
        switchPage(menuObj, storeObj);
        Messenger<GameState>.Broadcast("switchStore", GameState.GAMEMENU);
        Messenger.Broadcast("buttonClick");
    }

    /// <summary>
    /// Deactivates every object of curPage before activating nextPage, so an object listed in both
    /// ends up active.
    /// </summary>
    void switchPage(GameObject[] curPage, GameObject[] nextPage)
    {
        foreach (GameObject a in curPage)
        {

            a.SetActiveRecursively(false);
        }

        foreach (GameObject a in nextPage)
        {

            a.SetActiveRecursively(true);
        }

    }
}
