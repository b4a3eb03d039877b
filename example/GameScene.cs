// The scene that the engine would load for the game's scripts, built from the real classes, and
// the commands that play the device and the rest of the game on it.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds a scene of the game's scripts with no engine and drives it by typed commands. The
/// constructor makes the camera, player, script holder, pages and store panels, then uses
/// reflection to give each script's public control fields their own named objects, wires the pages
/// together and places the enemies. Run captures the console, hands the command to Do, which feeds
/// input and then runs two frames, and compares a description of every scene object before and
/// after. Objects are looked up by name in objects. The panels table must be filled before the
/// store's fields, and those fields before the wiring that reads them.
/// </summary>
public class GameScene {
	/// <summary>
	/// Seconds per frame; "wait 1" runs round(1 / 0.05) = 20 frames in all.
	/// </summary>
	public const float FrameTime = 0.05f;

	// Objects are named after their field, except those that a hint step of Desc names.
	static readonly Dictionary<string, string> stepNames = new Dictionary<string, string> {
		{ "MenuSniper.mapsTexture[0]", "Map1" }, { "Store.buyAndUseGunBtnTexture1", "BuyGunBtn" },
		{ "Store.buyBulletBtnTexture1", "BuyBulletBtn" }, { "Store.buyTexture", "BuyBtn" },
		{ "Store.closeTexture", "Close" }, { "Store.tabsTexture[2]", "TabMedical" },
		{ "Store.tabsTexture[3]", "TabSetting" }, { "Store.reduceGTexture", "Reduce" },
		{ "Store.gIntelligent", "SliderIntelligent" }, { "Store.sensitivity", "SliderSensitivity" },
		{ "Store.modeBgTexture", "SelectModeBg" }, { "Store.play", "Play" },
		{ "Play.cameraFovS", "changeslight" }, { "Play.medicalTexture", "Medical" },
		{ "Play.noHideTexture", "HideNo" }, { "Play.hideTexture", "Hide" },
		{ "Play.switchTexture", "Switch" }, { "Play.buyBullets", "Bullet" },
	};

	// The store's controls by panel; the others lie on the store page itself.
	static readonly string[] storePanels = {
		"storeSetting[0] modeBgTexture modeTexture addGTexture reduceGTexture sensitivity gIntelligent gCount sensitivityLabel gIntelligentLabel",
		"storeMedical[0] medicalCount addMTexture reduceMTexture mCount buyMTexture mNeedCoins defenseCount addDefenseTexture reduceDefenseTexture upGradeDTexture defense",
		"storeWeapons[0] weaponsTexture preTexture nextTexture bulletCount1 bulletCount2 bullet bomb",
		"storeWeapons[1] buyAndUseGun1 buyAndUseGun2 buyBulletBtnTexture1 buyBulletBtnTexture2 buyAndUseGunBtnTexture1 buyAndUseGunBtnTexture2",
		"storeCoins[0] freeGetCoinTexture",
		"storeBuyBullets[0] closeTexture gunBulletPrice needCoins buyBulletCount buyTexture addTexture reduceTexture bullet2 bomb2",
	};

	/// <summary>
	/// Fill sizes every component-array field from this table by field name alone, so such a field
	/// missing here makes Fill throw.
	/// </summary>
	static readonly Dictionary<string, int> arrayLengths = new Dictionary<string, int> {
		{ "mapsTexture", 3 }, { "gunsTexture", 8 }, { "tabsTexture", 4 }, { "weaponsTexture", 8 },
	};

	// Which handler each slider sends when it moves.
	static readonly Dictionary<string, string> sliderHandlers = new Dictionary<string, string> {
		{ "SliderIntelligent", "OnTerroristsIntelligent" }, { "SliderSensitivity", "OnSensitivity" }, { "changeslight", "DoCameraFovS" },
	};

	/// <summary>
	/// Keyed by the name after any stepNames rename; a later Make of the same name replaces the
	/// entry. These are the names that tap, slide and type take.
	/// </summary>
	public readonly Dictionary<string, GameObject> objects = new Dictionary<string, GameObject>();
	public readonly GameObject scripts;
	public readonly GameObject blast;
	public readonly MenuSniper menu;
	public readonly Store store;
	public readonly Play play;
	public readonly Msg msg;
	public readonly EnemyBlood enemyBlood;
	public readonly Desc desc;
	/// <summary>
	/// Maps "Store.field" to its panel object, so Fill can parent store controls under their panel
	/// instead of the page.
	/// </summary>
	Dictionary<string, GameObject> panels = new Dictionary<string, GameObject>();
	/// <summary>
	/// The next free layout cell for a GUITexture, counted across all scripts in the order Fill
	/// meets them.
	/// </summary>
	int spot;

	/// <summary>
	/// Engine.Reset comes first so the new scene starts with no objects, no time and no input; the
	/// screen size set next is what taps and hit tests measure against.
	/// </summary>
	public GameScene(int width = 800, int height = 480) {
		Engine.Reset();
		Screen.width = width;
		Screen.height = height;

		GameObject camera = Make("Main Camera", null);
		camera.tag = "MainCamera";
		camera.AddComponent<Camera>();
		camera.AddComponent<CameraShake>();
		GameObject player = Make("_Player", null);
		player.AddComponent<GameSniper>();
		player.AddComponent<Receiver>();

		scripts = Make("Scripts", null);
		AdjustGui adjustGui = scripts.AddComponent<AdjustGui>();
		menu = scripts.AddComponent<MenuSniper>();
		store = scripts.AddComponent<Store>();
		play = scripts.AddComponent<Play>();
		msg = scripts.AddComponent<Msg>();
		enemyBlood = scripts.AddComponent<EnemyBlood>();
		desc = scripts.AddComponent<Desc>();
		scripts.AddComponent<FingerEvent>();
		scripts.AddComponent<Empty>();

		GameObject menuPage = Make("MenuPage", null);
		GameObject storePage = Make("StorePage", null);
		GameObject hudPage = Make("HudPage", null);
		GameObject msgPage = Make("Msg.msgObjs[0]", null);
		// The first word of each entry names the panel; the rest are fields placed on it.
		// "storeCoins[0] freeGetCoinTexture" makes Store.storeCoins[0] under StorePage and maps
		// Store.freeGetCoinTexture to it.
		foreach (string panel in storePanels) {
			string name = "Store." + panel.Split(' ')[0];
			GameObject go = Make(name, storePage);
			foreach (string field in panel.Split(' ').Skip(1)) {
				panels["Store." + field] = go;
			}
		}
		// This order fixes the layout cells: the menu's textures take the first cells, then the
		// store's, the HUD's and the message box's. EnemyBlood's controls get no parent.
		Fill(menu, menuPage);
		Fill(store, storePage);
		Fill(play, hudPage);
		Fill(msg, msgPage);
		Fill(enemyBlood, null);

		// The chained assignments give the three scripts one shared array instance per page.
		menu.menuObj = store.menuObjs = play.menuObjs = new GameObject[] { menuPage };
		menu.storeObj = store.storeObjs = play.storeObjs = new GameObject[] { storePage };
		menu.mainGameObj = store.playObjs = play.playObjs = new GameObject[] { hudPage };
		menu.unlocks = Enumerable.Range(0, 4).Select(i => Make("MenuSniper.unlocks[" + i + "]", menuPage)).ToArray();
		store.storeSetting = new GameObject[] { objects["Store.storeSetting[0]"] };
		store.storeMedical = new GameObject[] { objects["Store.storeMedical[0]"] };
		store.storeWeapons = new GameObject[] { objects["Store.storeWeapons[0]"], objects["Store.storeWeapons[1]"] };
		store.storeCoins = new GameObject[] { objects["Store.storeCoins[0]"] };
		store.storeBuyBullets = new GameObject[] { objects["Store.storeBuyBullets[0]"] };
		// These read texture components that Fill(store, ...) created, so they must stay after it.
		store.buyBulletGun1 = new GameObject[] { store.buyBulletBtnTexture1.gameObject };
		store.buyBulletGun2 = new GameObject[] { store.buyBulletBtnTexture2.gameObject };
		store.unlockTexture1 = Make("Store.unlockTexture1", objects["Store.storeWeapons[0]"]);
		store.unlockTexture2 = Make("Store.unlockTexture2", objects["Store.storeWeapons[0]"]);
		store.customObjs = new GameObject[] { Make("Store.customObjs[0]", objects["Store.storeSetting[0]"]) };
		// Blank map prefabs: inactive, so only their copies are found by tag.
		store.maps = Enumerable.Range(0, 3).Select(i => Prefab("Store.maps[" + i + "]", "MAP")).ToArray();
		msg.msgObjs = new GameObject[] { msgPage };
		desc.descObjs = Enumerable.Range(0, 25).Select(i => Make("Desc.descObjs[" + i + "]", null)).ToArray();
		adjustGui.guiObjects = new GameObject[] { menuPage, storePage, hudPage, msgPage };
		adjustGui.guiObjectsFirstShow = new GameObject[] { menuPage };

		// Each count label starts at "1"; both store sliders start at the middle.
		store.mCount.label.text = store.defenseCount.label.text = store.buyBulletCount.label.text = "1";
		store.sensitivity.sliderValue = store.gIntelligent.sliderValue = 0.5f;
		play.cameraFovS.sliderValue = 1;
		// The enemy banners and wave label start hidden, so Describe reports them "hidden" until
		// some script sets them active.
		foreach (Component c in new Component[] { enemyBlood.enemyBlood, enemyBlood.enemyBloodS, enemyBlood.enemyMsg, enemyBlood.enemyMsgS, enemyBlood.wave }) {
			c.gameObject.active = false;
		}

		// Kept inactive and handed to each thrown bomb as bombBz.
		blast = Prefab("BombBlast", "Untagged");
		blast.AddComponent<DestroyEffect>().duration = 1;
		// The enemies and a medkit that the rest of the game would place; the last one is dead.
		string[] enemyTags = { "Gangsters", "Gangsters", "Gangsters", "GangstersDeath", "Medical" };
		Vector3[] places = { new Vector3(2, 0, 10), new Vector3(0, 0, 14), new Vector3(10, 0, 30), new Vector3(0, 0, 12), new Vector3(0, 0, 8) };
		for (int i = 0; i < places.Length; ++i) {
			// Names come out as Gangster1 to Gangster4 and Medkit. Only the tagged enemies get a
			// NavMeshAgent, which Describe prints as "agent".
			GameObject go = Make(enemyTags[i] == "Medical" ? "Medkit" : "Gangster" + (i + 1), null);
			go.tag = enemyTags[i];
			go.transform.position = places[i];
			go.AddComponent<Receiver>();
			if (enemyTags[i] != "Medical") {
				go.AddComponent<NavMeshAgent>();
			}
		}
	}

	/// <summary>
	/// Runs one command line and returns what it logged and what it changed on the screen.
	/// </summary>
	public string Run(string line) {
		Dictionary<GameObject, string> before = Snapshot();
		StringWriter output = new StringWriter();
		// Anything written to Console while the command runs goes into output; the finally block
		// puts the real console back even when the command throws.
		TextWriter console = Console.Out;
		Console.SetOut(output);
		try {
			Do(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
		} catch (Exception e) {
			Console.WriteLine("error: " + e.Message);
		} finally {
			Console.SetOut(console);
		}
		Dictionary<GameObject, string> after = Snapshot();
		// New objects print with "+" and changed ones with two spaces, in Engine.objects order;
		// removed objects follow with "-".
		foreach (KeyValuePair<GameObject, string> o in after) {
			string old;
			if (!before.TryGetValue(o.Key, out old)) {
				output.WriteLine("+ " + o.Key.name + ": " + o.Value);
			} else if (old != o.Value) {
				output.WriteLine("  " + o.Key.name + ": " + o.Value);
			}
		}
		foreach (GameObject gone in before.Keys.Where(go => !after.ContainsKey(go))) {
			output.WriteLine("- " + gone.name);
		}
		return output.ToString();
	}

	/// <summary>
	/// A thrown bomb that touches the ground where it lands.
	/// </summary>
	public GameObject Throw(Vector3 at) {
		GameObject bomb = new GameObject("Bomb");
		bomb.transform.position = at;
		bomb.AddComponent<Bomb>().bombBz = blast;
		// Sent at once, before any frame, so the new Bomb's Awake and Start have not yet run when
		// it receives the collision.
		bomb.SendMessage("OnCollisionEnter", new Collision());
		return bomb;
	}

	void Do(string[] w) {
		switch (w[0]) {
		case "tap":
			GUITexture t = objects[w[1]].GetComponent<GUITexture>();
			// Taps the centre of the texture in pixels. At position (0.5, 0.5) with inset (-395,
			// -236, 40, 40) on 800x480, that is x = 400 - 395 + 20 = 25 and y = 240 - 236 + 20 =
			// 24.
			Input.Tap(new Vector3(t.transform.position.x * Screen.width + t.pixelInset.x + t.pixelInset.width / 2,
				t.transform.position.y * Screen.height + t.pixelInset.y + t.pixelInset.height / 2, 0));
			break;
		case "key":
			// The key name must match a KeyCode member; Enum.Parse throws otherwise, and Run
			// reports it.
			Input.Press((KeyCode)Enum.Parse(typeof(KeyCode), w[1]));
			break;
		case "slide":
			objects[w[1]].GetComponent<UISlider>().sliderValue = Number(w[2]);
			// Only the three sliders in sliderHandlers can be slid; their handler is sent to the
			// Scripts object after the value is set.
			scripts.SendMessage(sliderHandlers[w[1]]);
			break;
		case "type":
			// Split has dropped empty entries, so runs of spaces in the typed text collapse to
			// single spaces.
			objects[w[1]].GetComponent<UIInput>().label.text = string.Join(" ", w.Skip(2));
			break;
		case "drag":
			DragGesture drag = new DragGesture();
			drag.Position = new Vector2(Number(w[1]), Number(w[2]));
			drag.DeltaMove = new Vector2(Number(w[3]), Number(w[4]));
			scripts.SendMessage("FingerGestures_OnFingerDrag", drag);
			break;
		case "throw":
			Throw(new Vector3(Number(w[1]), Number(w[2]), Number(w[3])));
			break;
		case "send":
			Send(w[1], w.Skip(2).ToArray());
			break;
		case "set":
			// What enemies and the scope would set on the player.
			FieldInfo field = typeof(Player).GetField(w[1].Replace("Player.", ""));
			field.SetValue(null, Convert.ChangeType(w[2], field.FieldType, CultureInfo.InvariantCulture));
			break;
		case "wait":
			// The two frames below count towards the wait.
			for (int frames = (int)Math.Round(Number(w[1]) / FrameTime); frames > 2; --frames) {
				Engine.Frame(FrameTime);
			}
			break;
		case "show":
			// Lists the active objects and returns before the closing frames, so show changes
			// nothing.
			foreach (GameObject go in Engine.objects.Where(go => go.active)) {
				Console.WriteLine("  " + go.name + ": " + Describe(go));
			}
			return;
		default:
			throw new ArgumentException("unknown command " + w[0]);
		}
		// The frame that takes the input, and one more in which the screen follows it.
		Engine.Frame(FrameTime);
		Engine.Frame(FrameTime);
	}

	// The messages that the rest of the game would send.
	static void Send(string eventType, string[] args) {
		switch (eventType) {
		case "PopMsg":
			// The last word is the int and the rest is the text: "send PopMsg Game over 3"
			// broadcasts ("Game over", 3).
			Messenger<string, int>.Broadcast(eventType, string.Join(" ", args.Take(args.Length - 1)), int.Parse(args[args.Length - 1]));
			break;
		case "showEnemyBlood":
			Messenger<float>.Broadcast(eventType, Number(args[0]));
			break;
		case "showKillEnemyMsg":
		case "showWave":
			Messenger<string>.Broadcast(eventType, string.Join(" ", args));
			break;
		case "ShakeCamera":
			Messenger.Broadcast(eventType);
			break;
		case "showDesc":
			Messenger<int>.Broadcast(eventType, int.Parse(args[0]));
			break;
		default:
			throw new ArgumentException("unknown message " + eventType);
		}
	}

	static float Number(string s) {
		// Invariant culture, so "0.5" parses the same in every locale.
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	static Dictionary<GameObject, string> Snapshot() {
		// Keyed by object rather than by name, so a renamed object still compares with itself.
		return Engine.objects.ToDictionary(go => go, Describe);
	}

	// What the screen shows of an object.
	static string Describe(GameObject go) {
		string s = go.active ? "shown" : "hidden";
		UILabel label = go.GetComponent<UILabel>();
		if (label) {
			// A colour is printed only when it is not white.
			s += " \"" + label.text + "\"" + (label.color == Color.white ? "" : " " + label.color);
		}
		UISlider slider = go.GetComponent<UISlider>();
		if (slider) {
			s += " value " + slider.sliderValue.ToString(CultureInfo.InvariantCulture);
		}
		GUITexture texture = go.GetComponent<GUITexture>();
		if (texture) {
			Rect r = texture.pixelInset;
			s += string.Format(CultureInfo.InvariantCulture, " at ({0}, {1}, {2}x{3})", r.x, r.y, r.width, r.height);
		}
		// Angles are compared in printed form, so a turn counts only when it shows in the output.
		if (go.transform.eulerAngles.ToString() != Vector3.zero.ToString()) {
			s += " turned " + go.transform.eulerAngles;
		}
		Camera camera = go.GetComponent<Camera>();
		if (camera) {
			// The default projection leaves m01 at zero, so a nonzero m01 means a projection was
			// set with a skew.
			s += " fov " + camera.fov.ToString(CultureInfo.InvariantCulture) + (camera.projectionMatrix.m01 != 0 ? " shaking" : "");
		}
		Rigidbody body = go.GetComponent<Rigidbody>();
		if (body) {
			s += " rigidbody mass " + body.mass.ToString(CultureInfo.InvariantCulture) + " force " + body.force;
		}
		if (go.GetComponent<NavMeshAgent>()) {
			s += " agent";
		}
		return s;
	}

	GameObject Make(string name, GameObject parent) {
		string step;
		// Controls that a hint step names take that step's name, such as Store.closeTexture
		// becoming Close, because the tapped object's name is what goes to DoDesc.
		if (stepNames.TryGetValue(name, out step)) {
			name = step;
		}
		GameObject go = new GameObject(name);
		if (parent != null) {
			go.transform.parent = parent.transform;
		}
		objects[name] = go;
		return go;
	}

	GameObject Prefab(string name, string tag) {
		GameObject go = Make(name, null);
		go.tag = tag;
		// Inactive, so Find, FindGameObjectsWithTag and Frame all skip it; only its active clones
		// are seen.
		go.active = false;
		return go;
	}

	// Gives each control field of a script its own object, on the page or, for the store, the panel.
	void Fill(MonoBehaviour script, GameObject page) {
		// The type name, such as "Store", prefixes each field to form the keys used by panels and
		// stepNames.
		string owner = script.GetType().Name;
		foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			Type type = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType;
			// Skips fields that are neither a Component subclass nor an array of one, such as
			// counts and strings.
			if (!type.IsSubclassOf(typeof(Component))) {
				continue;
			}
			GameObject parent;
			if (!panels.TryGetValue(owner + "." + f.Name, out parent)) {
				parent = page;
			}
			if (f.FieldType.IsArray) {
				// Elements are named like "MenuSniper.mapsTexture[0]" so that stepNames can match
				// one of them.
				Array controls = Array.CreateInstance(type, arrayLengths[f.Name]);
				for (int i = 0; i < controls.Length; ++i) {
					controls.SetValue(Control(type, owner + "." + f.Name + "[" + i + "]", parent), i);
				}
				f.SetValue(script, controls);
			} else {
				f.SetValue(script, Control(type, owner + "." + f.Name, parent));
			}
		}
	}

	Component Control(Type type, string name, GameObject parent) {
		GameObject go = Make(name, parent);
		if (type == typeof(UIInput)) {
			// The input's label lives on the same object, so type sets its text and Describe shows
			// it.
			UIInput input = go.AddComponent<UIInput>();
			input.label = go.AddComponent<UILabel>();
			return input;
		}
		if (type == typeof(GUITexture)) {
			// Each texture on its own 50x48 cell of the 800x480 layout, measured from the centre;
			// the mode knob is narrow so that it never covers the middle of its track.
			go.tag = "GUI";
			go.transform.position = new Vector3(0.5f, 0.5f, 0);
			GUITexture texture = go.AddComponent<GUITexture>();
			// There are 16 columns of 50 pixels and 10 rows of 48 pixels. Spot 17 is column 1, row
			// 1: x = -400 + 50 + 5 = -345, y = -240 + 48 + 4 = -188.
			texture.pixelInset = new Rect(-400 + spot % 16 * 50 + 5, -240 + spot / 16 * 48 + 4, name == "Store.modeTexture" ? 16 : 40, 40);
			spot++;
			return texture;
		}
		// Any other control type is added by class name.
		return go.AddComponent(type.Name);
	}
}
