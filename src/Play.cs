/*
 * Runs the in-game HUD while GameData.gameState is Playing. It polls the HUD buttons each frame:
 * it heals with or buys medkits, toggles hiding, cycles weapons, buys ammo, and leaves for the
 * menu. Labels and sliders are filled by updatePlayData, which also listens for the updatePlayData
 * message so other scripts can refresh the HUD. While Player.bGameOver is set the buttons are
 * ignored, and only the static bBack flag triggers DoBack; Msg sets that flag when OK dismisses a
 * message with index 2. The zoom slider feeds GameData.fov and the main camera through
 * DoCameraFovS.
 */
using UnityEngine;

public class Play : MonoBehaviour {
    public GameObject[] playObjs;
    public GameObject[] menuObjs;
    public GameObject[] storeObjs;
    public GUITexture backTexture;
    public GUITexture hideTexture;
    public GUITexture noHideTexture;
    public GUITexture medicalTexture;
    public GUITexture[] gunsTexture;
    public GUITexture switchTexture;
    public UILabel gunClip;
    public UILabel medicalCount;
    public UILabel coinsCount;
    public UILabel level;
    public UISlider bloodValue;
    public UILabel bloodV;
    public UISlider cameraFovS;
    /// <summary>
    /// Slider value at the last applied zoom change; DoCameraFovS measures new movement against it.
    /// </summary>
    private float preCameraFovSV;
    /// <summary>
    /// False until the first Playing frame. It is cleared in any other state and after a weapon
    /// switch, so the gun icon and labels are rebuilt.
    /// </summary>
    private bool bInit;
    public GUITexture levelTexture;

    public GUITexture buyBullets;
    public GUITexture bomb;
    /// <summary>
    /// Static so Msg can request a return to the menu; DoBack clears it when it acts on it.
    /// </summary>
    public static bool  bBack = false;
    /// <summary>
    /// The starting fov maps the slider value linearly onto fovmin..fovmax; a value of 0.5 gives
    /// the midpoint.
    /// </summary>
    void Start()
    {
        Messenger.AddListener("updatePlayData", updatePlayData);
        preCameraFovSV = cameraFovS.sliderValue;
        GameData.fov = cameraFovS.sliderValue * (GameData.fovmax - GameData.fovmin) + GameData.fovmin;

    }
    /// <summary>
    /// Copies GameData and Player values into the HUD. The blood slider takes lifeValue scaled by
    /// 0.01, so a life of 75 shows 0.75 and the label reads 75/100.
    /// </summary>
    public void updatePlayData()
    {
        gunClip.text = "" + GameData.gunBullets[GameData.curSelectedGun] + "/" + GameData.gunsBulletsClip[GameData.curSelectedGun];
        medicalCount.text = "" + GameData.medicalCount;
        coinsCount.text = "" + GameData.coinCount;
        bloodValue.sliderValue = Player.lifeValue * 0.01f;
        bloodV.text = "" + Player.lifeValue + "/100";
        
            // The level label and its icon are shown only in Level mode. Activation is changed
            // only when it differs from the current state, so repeated calls leave it alone.
            if (GameData.curMode == GameMode.Level)
            {
                if (!level.gameObject.active)
                {
                    level.gameObject.SetActiveRecursively(true);
                    levelTexture.gameObject.SetActiveRecursively(true);
                }
                level.text = "" + GameData.level_DefaultMode;
            }
            else
            {
                if (level.gameObject.active)
                {
                    level.gameObject.SetActiveRecursively(false);
                    levelTexture.gameObject.SetActiveRecursively(false);
                }
            }

    }
    /// <summary>
    /// Slider changes smaller than 0.05 are ignored. From 0.50, a move to 0.53 does nothing, while
    /// 0.56 is applied and becomes the new reference. The fov is fovmin plus 37 times the slider
    /// value, so 0.5 gives fovmin + 18.5.
    /// </summary>
    public void DoCameraFovS()
    {
        if (Mathf.Abs(preCameraFovSV - cameraFovS.sliderValue) >= 0.05f)
        {
            if (GameData.bDesc)
            {
                GameData.DoDesc("changeslight");
            }
            GameData.fov = cameraFovS.sliderValue * 37f + GameData.fovmin;
            preCameraFovSV = cameraFovS.sliderValue;
            Camera.mainCamera.fov = GameData.fov;
        }
    }
    /// <summary>
    /// Clears bBack first so one request triggers one return. It then removes every object tagged
    /// GangstersDeath or Gangsters, saves the bullet counts, and switches to the menu state and
    /// page.
    /// </summary>
    void DoBack()
    {
        bBack = false;
        GameObject[] Gangsters = GameObject.FindGameObjectsWithTag("GangstersDeath");
        foreach (GameObject obj in Gangsters)
        {
            Destroy(obj.gameObject);

        }
        Gangsters = GameObject.FindGameObjectsWithTag("Gangsters");
        foreach (GameObject obj in Gangsters)
        {
            Destroy(obj.gameObject);

        }
        GameData.saveGunBullets();
        GameData.gameState = GameState.GAMEMENU;
        switchPage(playObjs, menuObjs);
            U3dCallAndroid.showAllAds();
            
        Messenger.Broadcast("buttonClick");
    }
    void Update()
    {
        switch (GameData.gameState)
        {
            case GameState.Playing:
                {
                    // After game over the HUD ignores input and only waits for bBack.
                    if (Player.bGameOver)
                    {
                        if (bBack)
                            DoBack();
                        return;
                    }
                    // While aiming through the sight, the zoom slider replaces the switch and back
                    // buttons. The checks on the slider's active state make each swap happen only
                    // once.
                    if (Player.bSight && !cameraFovS.gameObject.active)
                    {
                        cameraFovS.gameObject.SetActiveRecursively(true);
                        switchTexture.gameObject.SetActiveRecursively(false);
                        backTexture.gameObject.SetActiveRecursively(false);
                    }
                    else if (!Player.bSight && cameraFovS.gameObject.active)
                    {
                        cameraFovS.gameObject.SetActiveRecursively(false);
                        switchTexture.gameObject.SetActiveRecursively(true);
                        backTexture.gameObject.SetActiveRecursively(true);
                    }
                    // Shows only the current gun's icon and fills the labels, once per visit or
                    // after a weapon switch.
                    if (!bInit)
                    {
                        foreach (GUITexture t in gunsTexture)
                        {
                            t.gameObject.SetActiveRecursively(false);
                        }
                        gunsTexture[GameData.curSelectedGun].gameObject.SetActiveRecursively(true);
                        updatePlayData();
                        bInit = true;
                    }
                    if (Player.bHide)
                    {
                        hideTexture.gameObject.SetActiveRecursively(true);
                        noHideTexture.gameObject.SetActiveRecursively(false);

                    }
                    else
                    {
                        hideTexture.gameObject.SetActiveRecursively(false);
                        noHideTexture.gameObject.SetActiveRecursively(true);

                    }
                    // Back and Escape both leave for the menu, but not while GameData.bDesc is
                    // set.
                    if (GameData.hitGuiTexture(backTexture) || Input.GetKeyDown(KeyCode.Escape) == true)
                    {
                        if (!GameData.bDesc)
                            DoBack();
                    }
                    else if (GameData.hitGuiTexture(medicalTexture))
                    {
                        // With medkits in stock, one heals 20, capped at 100: a life of 90 becomes
                        // 100, and the reduced count is saved. At full life nothing is used, and
                        // the branch returns before updatePlayData.
                        if (GameData.medicalCount > 0)
                        {
                            if(Player.lifeValue<100&&GameData.medicalCount>0){
                            Messenger.Broadcast("DrinkMedkitSound");
                            Player.lifeValue += 20;
							if(Player.lifeValue >100)Player.lifeValue =100;
                            GameData.saveMedical(GameData.medicalCount = GameData.medicalCount - 1);
							} else {
                                Messenger.Broadcast("buttonClick");
                                return;
                            }
                        }
                        else
                        {
                            
                            // With no medkits left, GameData.ClickBuy(5, medicalPrice) is tried,
                            // and any nonzero return is added to the stock and saved.
                            int addvalue = GameData.ClickBuy(5, GameData.medicalPrice);
                            if (addvalue != 0)
                            {
                                GameData.saveMedical(GameData.medicalCount + addvalue);
                            }
                            Messenger.Broadcast("buttonClick");
                        }
                        updatePlayData();
                    }
                    else if (GameData.hitGuiTexture(hideTexture))
                    {

                        // Pressing the hide icon flips bHide and sends DoNoHide to the _Player
                        // object and its children, if that object exists.
                        Player.bHide = !Player.bHide;
                        Messenger.Broadcast("buttonClick");
                        GameObject _p = GameObject.Find("_Player");
                        if (_p)
                            _p.BroadcastMessage("DoNoHide");
                    }
                    else if (GameData.hitGuiTexture(noHideTexture))
                    {

                        // Mirror of the previous branch, except it sends DoHide.
                        Player.bHide = !Player.bHide;
                        Messenger.Broadcast("buttonClick");
                        GameObject _p = GameObject.Find("_Player");
                        if (_p)
                            _p.BroadcastMessage("DoHide");
                    }
                    else if (GameData.hitGuiTexture(switchTexture))
                    {
                        if(Player.bGameOver)return;
                        // Cycles Grenade to Smokecan, Smokecan to GameData.curSelectedAwp, and any
                        // other gun to Grenade. Clearing bInit makes the next frame redraw the gun
                        // icon.
                        if (GameData.curSelectedGun == (int)WeaponModels.Grenade)
                        {
                            Messenger<int>.Broadcast("switchWeapon", (int)WeaponModels.Smokecan);
                        }
                        else if (GameData.curSelectedGun == (int)WeaponModels.Smokecan)
                        {
                            Messenger<int>.Broadcast("switchWeapon", GameData.curSelectedAwp);
                        }
                        else
                        {
                            Messenger<int>.Broadcast("switchWeapon", (int)WeaponModels.Grenade);
                                
                        }
                        bInit = false;
                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(buyBullets))
                    {
                        // A nonzero purchase result is added to the current gun's clip count and
                        // saved; the label shows bullets over clip.
                        int addvalue = GameData.ClickBuy(5, GameData.gunsBulletsPrice[GameData.curSelectedGun]);

                        if (addvalue != 0)
                        {
                            GameData.saveGunBulletsClip(GameData.curSelectedGun, GameData.gunsBulletsClip[GameData.curSelectedGun] + addvalue);
                            updatePlayData();
                        }
                        Messenger.Broadcast("buttonClick");
                    }
                    else if (GameData.hitGuiTexture(bomb))
                    {
                        
                            // Switches straight to the Smokecan, whatever gun is held.
                            Messenger<int>.Broadcast("switchWeapon", (int)WeaponModels.Smokecan);
                            updatePlayData();
                            Messenger.Broadcast("buttonClick");
                        
                    }
                } break;
            default:
                {
                    // Leaving Playing arms the one-time HUD refresh for the next round.
                    bInit = false;
                } break;
        }

    }

    /// <summary>
    /// Same page swap as in MenuSniper: curPage off first, then nextPage on, so an object in both
    /// stays active.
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
