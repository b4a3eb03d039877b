using UnityEngine;
using System;

public class Store : MonoBehaviour {

	/// <summary>
	/// State the store was opened from, recorded by switchStore. PageBack restores it on exit, and
	/// selectGun checks it to decide whether a live weapon switch is sent.
	/// </summary>
	public static GameState preGameState;
	public GameObject[] menuObjs;
	public GameObject[] storeObjs;
	public GameObject[] playObjs;
	/// <summary>
	/// Static, so the last chosen tab is kept between openings of the store. Update dispatches
	/// input on it and switchStore draws the matching panel from it.
	/// </summary>
	public static StoreState storeState = StoreState.StoreSetting;
	public GameObject[] storeSetting;//StoreSetting
	public GameObject[] storeMedical;//Medical
	public GameObject[] storeWeapons;//Weapons
	/// <summary>
	/// Panel for the coins tab, whose only button calls U3dCallAndroid.showTapjoy in doStoreCoins.
	/// </summary>
	public GameObject[] storeCoins;//tapjoy
	/// <summary>
	/// Overlay panel for buying ammunition for one gun. It is shown together with the weapons
	/// panel, and while it is open the tab row ignores clicks.
	/// </summary>
	public GameObject[] storeBuyBullets;

	//tabs
	public GUITexture[] tabsTexture;
	/// <summary>
	/// Highlight that switchStore moves onto the selected tab's inset while hiding that tab's own
	/// button.
	/// </summary>
	public GUITexture tabBgTexture;

	public GUITexture backTexture;//back menu

	//medical
	public UILabel medicalCount;
	public UILabel coinsCount;

	//weapons
	public GUITexture[] weaponsTexture;
	public GUITexture preTexture;
	public GUITexture nextTexture;
	public UILabel bulletCount1;
	public UILabel bulletCount2;
	public GameObject[] buyBulletGun1;
	public GameObject[] buyBulletGun2;

	public UILabel buyAndUseGun1;
	public UILabel buyAndUseGun2;

	public GUITexture bullet;
	public GUITexture bomb;

	public GameObject unlockTexture1;
	public GameObject unlockTexture2;
	
	/// <summary>
	/// Current weapons page, kept in 0..3 by wrap-around in doStoreWeapons. Page p shows the guns
	/// at indices 2p and 2p+1, so pages cover gun indices 0 to 7.
	/// </summary>
	int weaponsPageIndex = 0;

	public GUITexture buyBulletBtnTexture1;
	public GUITexture buyBulletBtnTexture2;
	public GUITexture buyAndUseGunBtnTexture1;
	public GUITexture buyAndUseGunBtnTexture2;

	//StoreBuyBullets
	public GUITexture closeTexture;
	public UILabel gunBulletPrice;
	public UILabel needCoins;
	public UIInput buyBulletCount;
	public GUITexture buyTexture;
	public GUITexture addTexture;
	public GUITexture reduceTexture;
	public GUITexture bullet2;
	public GUITexture bomb2;

	/// <summary>
	/// Gun index whose ammunition the buy-bullets panel prices and fills. It is set in
	/// doStoreWeapons before switchStore so that showBuyBullets reads the right gun.
	/// </summary>
	int buyBulletsIndex = 0;

	//StoreSetting
	public GUITexture modeBgTexture;
	public GUITexture modeTexture;
	public GUITexture addGTexture;
	public GUITexture reduceGTexture;
	public UISlider sensitivity;
    public UISlider gIntelligent;
	public UILabel gCount;
	public UILabel sensitivityLabel;
    public UILabel gIntelligentLabel;
	
	public GUITexture freeGetCoinTexture;
	public GUITexture addMTexture;
	public GUITexture reduceMTexture;
	public UIInput mCount;
	public GUITexture buyMTexture;
	public UILabel mNeedCoins;
	public UIInput defenseCount;
	public GUITexture addDefenseTexture;
	public GUITexture reduceDefenseTexture;
	public GUITexture upGradeDTexture;
	public UILabel defense;

	public GUITexture play;


	public GameObject[] maps;
	
	/// <summary>
	/// Objects that are active only while GameData.curMode is Custom, toggled in doStoreSetting and
	/// showSetting.
	/// </summary>
	public GameObject[] customObjs;

    public void OnTerroristsIntelligent()
    {
        // Maps the slider's 0..1 value to a whole number from 1 to 101. For example, a slider
        // value of 0.5 gives (int)50 + 1 = 51.
        GameData.terroristsIntelligent = (int)(gIntelligent.sliderValue * 100) + 1;
        gIntelligentLabel.text = "Terrorist Intelligent:" + GameData.terroristsIntelligent;
        if (GameData.bDesc)
        {
            GameData.DoDesc("SliderIntelligent");
        }
    }

	public void OnSensitivity(){
		// The slider value is truncated to hundredths and then offset by 0.03. For example, 0.456
		// becomes 45 * 0.01 + 0.03 = 0.48, giving a range of 0.03 to 1.03.
		GameData.sensitivityValue = 0.03f + (int)(sensitivity.sliderValue*100)*0.01f;
		sensitivityLabel.text = "Adjust Sensitivity:" + GameData.sensitivityValue;
		if (GameData.bDesc) {
			GameData.DoDesc("SliderSensitivity");
		}
	}
	
	/// <summary>
	/// Registers for the "switchStore" message carrying the state the store is opened from, and for
	/// "updateStoreData", which refreshes the counters.
	/// </summary>
	void Start () {
		Messenger<GameState>.AddListener("switchStore", switchStore);
		Messenger.AddListener("updateStoreData", updateStoreData);
	}
	
	void updateStoreData(){
		medicalCount.text = "" + GameData.medicalCount;
		coinsCount.text = "" + GameData.coinCount;
		defense.text = "Defense:" + GameData.defensePower;
	}

	/// <summary>
	/// Polls taps each frame, but only while the game state is GAMESTORE. Input goes first to the
	/// active tab's handler, then to the back and play buttons, then to the tab row.
	/// </summary>
	void Update () {
	
		if(GameData.gameState != GameState.GAMESTORE){
			return;
		}
		
		//select tabs
		switch(storeState){
			
			case StoreState.StoreSetting:
				doStoreSetting();
				break;
			case StoreState.StoreWeapons:
				doStoreWeapons();
				break;
			
			case StoreState.StoreBuyBullets:
				doStoreBuyBullets();
				break;
				
			case StoreState.StoreCoins:
				doStoreCoins();
				break;
				
			case StoreState.StoreMedical:
				doStoreMedical();
				break;
			
		}
		
		// While GameData.bDesc is set, leaving is blocked. Otherwise the two slider settings are
		// saved, because the slider handlers only change the in-memory values.
		if(GameData.hitGuiTexture(backTexture) || Input.GetKeyDown(KeyCode.Escape)){
			if (GameData.bDesc) {
				return;
			}
			GameData.saveTerroristsIntelligent(GameData.terroristsIntelligent);
			GameData.saveSensitivityValue(GameData.sensitivityValue);
			PageBack();
		}
		else if(GameData.hitGuiTexture(play)){
			
			// GameData.curMap is treated as one-based here, so map 1 instantiates maps[0].
			CreateMap(GameData.curMap - 1);

			GameData.gameState = GameState.Playing;
			
			// Every store panel is hidden before swapping the store page for the play page, so no
			// store panel stays active during play.
			showObjs(storeSetting, false);
			showObjs(storeMedical, false);
			showObjs(storeWeapons, false);
			showObjs(storeCoins, false);
			showObjs(storeBuyBullets, false);
			
			switchPage(storeObjs, playObjs);
			
			Messenger.Broadcast("buttonClick");
			Messenger.Broadcast("startGame");
			
		}

		// The tab row is disabled while the buy-bullets overlay is open; that overlay can only be
		// left through its close button.
		if (storeState != StoreState.StoreBuyBullets) {
			for(int i = 0; i < tabsTexture.Length; i ++){
				if(GameData.hitGuiTexture(tabsTexture[i])){
					
					switch(i){
						case 0:
							storeState = StoreState.StoreCoins;
							switchStore(preGameState);
							Messenger.Broadcast("buttonClick");
							break;
						case 1:
							storeState = StoreState.StoreWeapons;
							switchStore(preGameState);
							Messenger.Broadcast("buttonClick");
							break;
						case 2:
							storeState = StoreState.StoreMedical;
							switchStore(preGameState);
							Messenger.Broadcast("buttonClick");
							break;
						case 3:
							storeState = StoreState.StoreSetting;
							switchStore(preGameState);
							Messenger.Broadcast("buttonClick");
							break;
					}
				}
			}
		}

	}
	
	/// <summary>
	/// Destroys every object tagged "MAP" before instantiating the chosen prefab, so only one map
	/// exists at a time.
	/// </summary>
	void CreateMap(int index){

		GameObject[] objs = GameObject.FindGameObjectsWithTag("MAP");
		foreach(GameObject obj in objs){
			Destroy(obj.gameObject);
		}
		Instantiate(maps[index]);
	}
	
	/// <summary>
	/// Returns to the state the store was opened from: in-game (Playing) goes back to the play
	/// objects and restarts if the player had died, otherwise back to the menu.
	/// </summary>
	void PageBack(){
		GameData.gameState = preGameState;
		
		showObjs(storeSetting, false);
		showObjs(storeMedical, false);
		showObjs(storeWeapons, false);
		showObjs(storeCoins, false);
		showObjs(storeBuyBullets, false);
		
		// Compares the state that was just restored, so only a store opened from Playing returns
		// to the play objects. A "startGame" broadcast follows only if the player had died.
		if(GameData.gameState == GameState.Playing){
			switchPage(storeObjs, playObjs);
			if(Player.bGameOver){
				Messenger.Broadcast("startGame");
			}
		}else{
			switchPage(storeObjs, menuObjs);
		}
		Messenger.Broadcast("buttonClick");
	}
	

	/// <summary>
	/// Handles both the medical section and the defense section of the medical tab. The quantities
	/// live in the input labels as text; any parse failure shows the enterNumbers message instead
	/// of changing values.
	/// </summary>
	void doStoreMedical(){
		if(GameData.hitGuiTexture(addMTexture)){
			
			try{
			
				int count = int.Parse(mCount.label.text);
				mCount.label.text = "" + (count + 1);
				// The cost shown is quantity times GameData.medicalPrice. For example, stepping
				// from 2 to 3 shows 3 * medicalPrice.
				mNeedCoins.text = "" + (count + 1) * GameData.medicalPrice;
				
			}catch(Exception e){
				Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
			}
			
			
			Messenger.Broadcast("buttonClick");
			
		}else if(GameData.hitGuiTexture(reduceMTexture)){
			
			Messenger.Broadcast("buttonClick");
			try{
				
				int count = int.Parse(mCount.label.text);
				
				// Zero is the lower bound, so decrementing stops there with the greaterZero
				// message.
				if(count <= 0){
					Messenger<string>.Broadcast("showMsg", GameData.greaterZero);
					return;
				}
				
				mCount.label.text = "" + (count - 1);
				mNeedCoins.text = "" + (count - 1) * GameData.medicalPrice;
				
			}catch(Exception e){
				Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
			}
			
		}else if(GameData.hitGuiTexture(buyMTexture)){
			try{
				
				int count = int.Parse(mCount.label.text);
				if(count <= 0){
					Messenger<string>.Broadcast("showMsg", GameData.greaterZero);
					return;
				}
				// Coins are checked before anything is saved; when they fall short, neither coins
				// nor medical count change.
				int need = count * GameData.medicalPrice;
				if(need > GameData.coinCount){
					Messenger<string>.Broadcast("showMsg", GameData.noCoins);
				}else{
					GameData.saveCoinCount(GameData.coinCount - need);
					GameData.saveMedical(GameData.medicalCount + count);
					
					// The buySuccess text carries a "$" placeholder that is replaced with the
					// amount spent.
					string msg = GameData.buySuccess;
					msg = msg.Replace("$", "" + need);
					Messenger<string>.Broadcast("showMsg", msg);
					
					updateStoreData();
					
				}
				
				// This runs whether or not the purchase succeeded, so the shown cost reflects the
				// quantity that was attempted.
				mNeedCoins.text = "" + need;
				
			}catch(Exception e){
				Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
			}
			
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(addDefenseTexture)){
			
			try{
				
				int count = int.Parse(defenseCount.label.text);
				defenseCount.label.text = "" + (count + 1);
				
			}catch(Exception e){
				Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
			}
			
			Messenger.Broadcast("buttonClick");

		}else if(GameData.hitGuiTexture(reduceDefenseTexture)){
			try{
				
				// Unlike the medical decrement, this returns before the "buttonClick" broadcast
				// when the count is already zero.
				int count = int.Parse(defenseCount.label.text);
				
				if(count <= 0){
					Messenger<string>.Broadcast("showMsg", GameData.greaterZero);
					return;
				}
				
				defenseCount.label.text = "" + (count - 1);
				
			}catch(Exception e){
				Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
			}
			
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(upGradeDTexture)){

			try{
				
				int count = int.Parse(defenseCount.label.text);
				
				if(count <= 0){
					Messenger<string>.Broadcast("showMsg", GameData.greaterZero);
					return;
				}
				
				// Defense costs one coin per point. For example, an entry of 5 spends 5 coins and
				// raises defensePower by 5.
				int need = count;
				if(need > GameData.coinCount){
					Messenger<string>.Broadcast("showMsg", GameData.noCoins);
				}else{
					GameData.saveCoinCount(GameData.coinCount - need);
					
					GameData.saveDefensePower(GameData.defensePower + count);
					
					string msg = GameData.buySuccess;
					msg = msg.Replace("$", "" + need);
					Messenger<string>.Broadcast("showMsg", msg);
					
					updateStoreData();
					
				}
				
				mNeedCoins.text = "" + need;
				
			}catch(Exception e){
				Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
			}
			
			Messenger.Broadcast("buttonClick");
			
		
		}

	}
	
	
	void doStoreCoins(){
		if (GameData.hitGuiTexture (freeGetCoinTexture)) {
			U3dCallAndroid.showTapjoy();
			Messenger.Broadcast("buttonClick");
		}
	}


	void doStoreSetting(){
		// Tapping the mode switch toggles between Level and Custom. It saves the new mode, slides
		// the knob to the matching end of its background, and shows the custom-only objects in
		// Custom mode.
		if(GameData.hitGuiTexture(modeBgTexture)){
			
			if(GameData.curMode == GameMode.Custom){
				GameData.saveGameMode(GameMode.Level);
				
				Rect rect = modeTexture.pixelInset;
				rect.x = modeBgTexture.pixelInset.x;
				modeTexture.pixelInset = rect;
				
			}else{
				GameData.saveGameMode(GameMode.Custom);
				
				Rect rect = modeTexture.pixelInset;
				// Right-aligns the knob within the background. For example, with a background at x
				// 100 and width 200, a knob of width 80 is placed at x 220.
				rect.x = modeBgTexture.pixelInset.x + modeBgTexture.pixelInset.width - modeTexture.pixelInset.width;
				modeTexture.pixelInset = rect;
				
			}
			
			if(GameData.curMode == GameMode.Custom){
				foreach(GameObject obj in customObjs){
					obj.SetActiveRecursively(true);
				}
			}else{
				foreach(GameObject obj in customObjs){
					obj.SetActiveRecursively(false);
				}
			}

			Messenger.Broadcast("buttonClick");
			
		}else if(GameData.hitGuiTexture(addGTexture)){
			
			Messenger.Broadcast("buttonClick");
			// The bound is checked before incrementing, so the count can reach gangsterMaxCount
			// but never exceed it. The pre-increment updates the field before it is saved.
			if(GameData.gCount_CustomMode >= GameData.gangsterMaxCount) return;
			
			GameData.saveGCount(++GameData.gCount_CustomMode);
			
			gCount.text = "" + GameData.gCount_CustomMode;
			
		}else if(GameData.hitGuiTexture(reduceGTexture)){
			
			Messenger.Broadcast("buttonClick");
			
			// Symmetric lower bound: the count stops at gangsterMinCount.
			if(GameData.gCount_CustomMode <= GameData.gangsterMinCount) return;
			
			GameData.saveGCount(--GameData.gCount_CustomMode);
			
			gCount.text = "" + GameData.gCount_CustomMode;
			
		}

	}

	void doStoreBuyBullets(){
		if(GameData.hitGuiTexture(closeTexture)){
			// Closing the overlay returns to the weapons tab. switchStore redraws the tab, which
			// hides the overlay panel.
			storeState = StoreState.StoreWeapons;
			switchStore(preGameState);
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(addTexture)){
			try{
				// The panel keeps the quantity only as label text, so each step parses it, writes
				// it back, then reprices through showBuyBullets.
				buyBulletCount.label.text = "" + (int.Parse(buyBulletCount.label.text) + 1);
				
				showBuyBullets();
				
			}catch(Exception e){
				Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
			}
			
			Messenger.Broadcast("buttonClick");
		}else if(GameData.hitGuiTexture(reduceTexture)){
			
			try{
				int count = int.Parse(buyBulletCount.label.text);
				
				if(count <= 0){
					Messenger<string>.Broadcast("showMsg", GameData.greaterZero);
					return;
				}
				
				buyBulletCount.label.text = "" + (count - 1);
				
				showBuyBullets();
				
			}catch(Exception e){
				Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
			}
			
			Messenger.Broadcast("buttonClick");
			
		}else if(GameData.hitGuiTexture(buyTexture)){
			
			try{
				
				int count = int.Parse(buyBulletCount.label.text);
				if(count <= 0){
					Messenger<string>.Broadcast("showMsg", GameData.greaterZero);
					return;
				}
				// Cost is the quantity times the per-unit price of the gun at buyBulletsIndex; a
				// successful purchase adds the quantity to that gun's clip count.
				int need = count * GameData.gunsBulletsPrice[buyBulletsIndex];
				if(need > GameData.coinCount){
					Messenger<string>.Broadcast("showMsg", GameData.noCoins);
				}else{
					GameData.saveCoinCount(GameData.coinCount - need);
					GameData.saveGunBulletsClip(buyBulletsIndex, GameData.gunsBulletsClip[buyBulletsIndex] + count);
					
					string msg = GameData.buySuccess;
					msg = msg.Replace("$", "" + need);
					Messenger<string>.Broadcast("showMsg", msg);
					
					updateStoreData();
					
				}
				
				showBuyBullets();
				
			}catch(Exception e){
				Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
			}
			
			Messenger.Broadcast("buttonClick");
			
		}
	}
	
	void doStoreWeapons(){
		
		// Previous and next wrap around the four pages: from 0 back to 3, and from 3 forward to 0.
		if(GameData.hitGuiTexture(preTexture)){
			
			weaponsPageIndex--;
			if(weaponsPageIndex < 0){
				weaponsPageIndex = 3;
			}
			showWeaponsPage();
			Messenger.Broadcast("buttonClick");
			
		}else if(GameData.hitGuiTexture(nextTexture)){
			
			weaponsPageIndex++;
			if(weaponsPageIndex > 3){
				weaponsPageIndex = 0;
			}
			showWeaponsPage();
			Messenger.Broadcast("buttonClick");
			
		}else if(GameData.hitGuiTexture(buyBulletBtnTexture1)){
			
			storeState = StoreState.StoreBuyBullets;

			// The first slot on page p is gun 2p, so on page 2 this opens ammunition for gun 4.
			buyBulletsIndex = 2 * weaponsPageIndex;

			switchStore(preGameState);
			Messenger.Broadcast("buttonClick");
			
		}else if(GameData.hitGuiTexture(buyBulletBtnTexture2)){
			storeState = StoreState.StoreBuyBullets;
			buyBulletsIndex = 2 * weaponsPageIndex + 1;
			switchStore(preGameState);
			Messenger.Broadcast("buttonClick");
			
		}else if(GameData.hitGuiTexture(buyAndUseGunBtnTexture1)){
			
			// Each slot's main button equips an owned gun and otherwise tries to buy it.
			if(GameData.gunBActivate[weaponsPageIndex * 2]){
				selectGun(weaponsPageIndex * 2);
			}else{
				buyGun(weaponsPageIndex * 2);
			}
			Messenger.Broadcast("buttonClick");
			
		}else if(GameData.hitGuiTexture(buyAndUseGunBtnTexture2)){
			if(GameData.gunBActivate[weaponsPageIndex * 2 + 1]) {
				selectGun(weaponsPageIndex * 2 + 1);
			}else{
				buyGun(weaponsPageIndex * 2 + 1);
			}
			Messenger.Broadcast("buttonClick");
		}
		
	}
	
	void selectGun(int gunIndex){
		
		// The weapon is switched live only when the store was opened during play and the player is
		// still alive. Otherwise only the saved selection changes.
		if(preGameState == GameState.Playing && !Player.bGameOver){
			Messenger<int>.Broadcast("switchWeapon", gunIndex);
		}
		
		GameData.saveCurSelectedGun(gunIndex);
		
		// Grenade and smoke can are saved as the selected gun but are not recorded in
		// curSelectedAwp, which showWeaponsPage uses for the "Equiped" label.
		if(gunIndex != (int)WeaponModels.Grenade && gunIndex != (int)WeaponModels.Smokecan){
			GameData.saveCurSelectedAwp(gunIndex);
		}

		showWeaponsPage();
		
	}
	
	void buyGun(int gunIndex){
		if(GameData.gunsPrice[gunIndex] > GameData.coinCount){
			Messenger<string>.Broadcast("showMsg", GameData.noCoins);
		}else{
			GameData.saveCoinCount(GameData.coinCount - GameData.gunsPrice[gunIndex]);
			
			GameData.saveGunBActivate(gunIndex, true);
			
			string msg = GameData.buySuccess;
			msg = msg.Replace("$", GameData.gunsPrice[gunIndex].ToString());
			Messenger<string>.Broadcast("showMsg", msg);
			
			// Redraws the current tab after a purchase, so the slot label changes from a price to
			// "Equip".
			switchStore(preGameState);
		}
	}

	/// <summary>
	/// Brings the setting tab's controls in line with the stored values: knob position, enemy
	/// count, both sliders and the custom-only objects.
	/// </summary>
	void showSetting(){
		if(GameData.curMode == GameMode.Custom){

			Rect rect = modeTexture.pixelInset;
			rect.x = modeBgTexture.pixelInset.x + modeBgTexture.pixelInset.width - modeTexture.pixelInset.width;
			modeTexture.pixelInset = rect;
			
		}else{
			
			Rect rect = modeTexture.pixelInset;
			rect.x = modeBgTexture.pixelInset.x;
			modeTexture.pixelInset = rect;
		}
		
		gCount.text = "" + GameData.gCount_CustomMode;

        // These are the inverses of the slider handlers. For example, intelligence 51 sets the
        // slider to 0.5, and sensitivity 0.48 sets it to about 0.45.
        gIntelligent.sliderValue = (GameData.terroristsIntelligent - 1) * 0.01f;
		sensitivity.sliderValue = (int)((GameData.sensitivityValue - 0.03f)*100)*0.01f;
		
		if(GameData.curMode == GameMode.Custom){
			foreach(GameObject obj in customObjs){
				obj.SetActiveRecursively(true);
			}
		}else{
			foreach(GameObject obj in customObjs){
				obj.SetActiveRecursively(false);
			}
		}
	}
	
	void showBuyBullets(){
		// The smoke can is labelled with a plain price; every other gun is labelled with a bullet
		// price.
		gunBulletPrice.text = GameData.guns[buyBulletsIndex] + (buyBulletsIndex == (int)WeaponModels.Smokecan ? " Price:$" : " Bullet Price:$") + GameData.gunsBulletsPrice[buyBulletsIndex];
		// Parses the quantity label and throws on non-numeric text, which is why every caller
		// wraps this call in try.
		needCoins.text = "$" + int.Parse(buyBulletCount.label.text) * GameData.gunsBulletsPrice[buyBulletsIndex];
	}
	
	/// <summary>
	/// Shows only the two guns of the current page. For each slot, an owned gun gets its ammunition
	/// controls and an Equip or Equiped label; an unowned gun gets its price and the unlock
	/// overlay.
	/// </summary>
	void showWeaponsPage(){
		foreach(GUITexture temp in weaponsTexture){
			temp.gameObject.SetActiveRecursively(false);
		}
		
		weaponsTexture[weaponsPageIndex * 2].gameObject.SetActiveRecursively(true);
		bulletCount1.text = "" + GameData.gunsBulletsClip[weaponsPageIndex * 2];
		if(GameData.gunBActivate[weaponsPageIndex * 2]){
			showObjs(buyBulletGun1, true);
			if(GameData.curSelectedAwp == weaponsPageIndex * 2){
				buyAndUseGun1.text = "Equiped";
			}else{
				buyAndUseGun1.text = "Equip";
			}
			
			unlockTexture1.SetActiveRecursively(false);
		}else{
			showObjs(buyBulletGun1, false);
			buyAndUseGun1.text = "$" + GameData.gunsPrice[weaponsPageIndex * 2] + " Buy";
			unlockTexture1.SetActiveRecursively(true);
		}
		
		weaponsTexture[weaponsPageIndex * 2 + 1].gameObject.SetActiveRecursively(true);
		bulletCount2.text = "" + GameData.gunsBulletsClip[weaponsPageIndex * 2 + 1];
		if(GameData.gunBActivate[weaponsPageIndex * 2 + 1]){
			
			showObjs(buyBulletGun2, true);
			if(GameData.curSelectedAwp == weaponsPageIndex * 2 + 1){
				buyAndUseGun2.text = "Equiped";
			}else{
				buyAndUseGun2.text = "Equip";
			}
			unlockTexture2.SetActiveRecursively(false);
		}else{
			
			showObjs(buyBulletGun2, false);
			buyAndUseGun2.text = "$" + GameData.gunsPrice[weaponsPageIndex * 2 + 1] + " Buy";
			unlockTexture2.SetActiveRecursively(true);
		}
		
		// On the last page, the bomb icon replaces the bullet icon and both labels are forced to
		// "Equiped", overriding the buy and equip text set above.
		if(weaponsPageIndex == 3){
			bullet.gameObject.SetActiveRecursively(false);
			bomb.gameObject.SetActiveRecursively(true);
			buyAndUseGun1.text = "Equiped";
			buyAndUseGun2.text = "Equiped";
		}else{
			bomb.gameObject.SetActiveRecursively(false);
		}
		
	}

	/// <summary>
	/// Entry point for the "switchStore" message, also called internally to redraw. It hides all
	/// panels, re-enables all tabs, then shows the panel for storeState, marks its tab and
	/// refreshes the counters.
	/// </summary>
	public void switchStore(GameState fromState){
		preGameState = fromState;
		
		showObjs(storeSetting, false);
		showObjs(storeMedical, false);
		showObjs(storeWeapons, false);
		showObjs(storeCoins, false);
		showObjs(storeBuyBullets, false);
		
		foreach(GUITexture texture in tabsTexture){
			texture.gameObject.SetActiveRecursively(true);
		}
		
		switch(storeState){
			case StoreState.StoreSetting:
			{
				showObjs(storeSetting, true);
				tabBgTexture.pixelInset = tabsTexture[3].pixelInset;
				tabsTexture[3].gameObject.SetActiveRecursively(false);
				
				showSetting();

				break;
			}
			case StoreState.StoreMedical:
			{
				foreach(GameObject obj in storeMedical){
					obj.SetActiveRecursively(true);
				}
				tabBgTexture.pixelInset = tabsTexture[2].pixelInset;
				tabsTexture[2].gameObject.SetActiveRecursively(false);
				break;
			}
			case StoreState.StoreWeapons:
			{
				
				showObjs(storeWeapons, true);
				tabBgTexture.pixelInset = tabsTexture[1].pixelInset;
				tabsTexture[1].gameObject.SetActiveRecursively(false);
				
				showWeaponsPage();
				break;
			}
			case StoreState.StoreCoins:
			{
				foreach(GameObject obj in storeCoins){
					obj.SetActiveRecursively(true);
				}
				tabBgTexture.pixelInset = tabsTexture[0].pixelInset;
				tabsTexture[0].gameObject.SetActiveRecursively(false);
				break;
			}
			// The buy-bullets overlay is drawn over the weapons panel. The weapons page is
			// refreshed behind it, and storeWeapons[1] is then turned off.
			case StoreState.StoreBuyBullets:
			{
				showObjs(storeBuyBullets, true);
				showObjs(storeWeapons, true);
				showWeaponsPage();
				tabBgTexture.pixelInset = tabsTexture[1].pixelInset;
				tabsTexture[1].gameObject.SetActiveRecursively(false);
				try{
					showBuyBullets();
				}catch(Exception e){
					Messenger<string>.Broadcast("showMsg", GameData.enterNumbers);
				}
				storeWeapons[1].SetActiveRecursively(false);
				// For the smoke can the overlay shows the bomb icon instead of the bullet icon.
				if(buyBulletsIndex == (int)WeaponModels.Smokecan ){
					bullet2.gameObject.SetActiveRecursively(false);
					bomb2.gameObject.SetActiveRecursively(true);
				}else{
					bullet2.gameObject.SetActiveRecursively(true);
					bomb2.gameObject.SetActiveRecursively(false);
				}
				
				break;
			}
		}
		
		updateStoreData();
	}
	
	/// <summary>
	/// Hides every object of the current page before activating the next one.
	/// </summary>
	void switchPage(GameObject[] curPage, GameObject[] nextPage){
		//hide current page
		foreach(GameObject obj in curPage){
			obj.SetActiveRecursively(false);
		}
		
		//show next page
		foreach(GameObject obj in nextPage){
			obj.SetActiveRecursively(true);
		}
	}
	
	void showObjs(GameObject[] objs, bool b){
		foreach(GameObject obj in objs){
			obj.SetActiveRecursively (b);
		}
	}
	
}
