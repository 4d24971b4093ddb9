// The engine's part of the game: holds the level list, builds each level's objects as its scene would,
// runs the frames at 50 a second and passes on the player's commands, read a line each from standard input.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Engine runs one level at a time. Start resets it and loads a level, whose objects Build makes.
/// Each command from Do moves the frames on, and Show then reports the screen.
/// </summary>
public static class Game {
	/// <summary>
	/// Start sets Engine.levels to this array, and index 0 is the level Main opens with.
	/// </summary>
	public static readonly string[] levels = { "Main Menu", "Weapon Scene", "Mission Scene", "Mission One", "Mission Two", "Mission Three", "Mission Tutorial", "Jet Fashion" };

	static void Main() {
		Start(levels[0]);
		Console.Write(Show());
		string line;
		// Reading stops at the end of input, or once a frame has set Engine.quit. Show runs after
		// every command, so each command's outcome is printed before the next line is read.
		while (!Engine.quit && (line = Console.ReadLine()) != null) {
			Do(line);
			Console.Write(Show());
		}
	}

	/// <summary>
	/// Engine gets the level list and Build after Reset and before Load is asked for the level. One
	/// Frame follows, so the first Show comes after a frame has run.
	/// </summary>
	public static void Start(string level) {
		Engine.Reset();
		Engine.levels = levels;
		Engine.build = Build;
		Engine.Load(level);
		Engine.Frame();
	}

	// click OBJECT METHOD [ARG], wait SECONDS, key NAME or drag X1 Y1 X2 Y2.
	public static void Do(string line) {
		// Empty entries are dropped, so doubled spaces make no empty words, and a blank line
		// returns at once with no frame.
		var w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		int loads = Engine.loads;
		try {
			// A missing word throws IndexOutOfRangeException, a bad number throws FormatException
			// and an unknown key name throws ArgumentException; the catch below reports all three.
			// For wait, frames = Math.Round(seconds / Engine.Step): at 50 frames a second, "wait
			// 1.5" runs 75, and rounding keeps a quotient such as 74.99999 from losing one. A zero
			// or negative time runs none. A key stays in Input.keys for exactly one frame.
			if (w.Length == 0) return;
			else if (w[0] == "click") { Click(w[1], w[2], string.Join(" ", w.Skip(3))); Engine.Frame(); }
			else if (w[0] == "wait") { for (int f = (int)Math.Round(Number(w[1]) / Engine.Step); f > 0 && !Engine.quit; f--) Engine.Frame(); }
			else if (w[0] == "key") { Input.keys.Add(Enum.Parse<KeyCode>(w[1])); Engine.Frame(); Input.keys.Clear(); }
			else if (w[0] == "drag") Drag(new Vector2(Number(w[1]), Number(w[2])), new Vector2(Number(w[3]), Number(w[4])));
			else Console.WriteLine("unknown command: " + w[0]);
		} catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException) {
			Console.WriteLine("can't do: " + line);
		}
		// A command that changed Engine.loads gets one more frame before Show prints it, as Start
		// gives a newly loaded level.
		if (Engine.loads != loads) Engine.Frame();
	}

	/// <summary>
	/// InvariantCulture makes "0.5" parse the same on any machine, while "0,5" throws
	/// FormatException, which Do reports.
	/// </summary>
	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	// What a button's On Click does: a public method of a component of the active object so named.
	static void Click(string name, string method, string arg) {
		// The first active match in Engine.objects order wins, and inactive objects with that name
		// are passed over.
		var g = Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		// Components are tried in GetComponents order, and the first whose type has a public
		// method of that name is used.
		var c = g == null ? null : g.GetComponents<Component>().FirstOrDefault(k => k.GetType().GetMethod(method) != null);
		if (c == null) { Console.WriteLine("no active " + name + " with " + method); return; }
		var m = c.GetType().GetMethod(method);
		var p = m.GetParameters();
		// A method with no parameters gets no arguments. Otherwise arg is converted to the first
		// parameter's type: "3" becomes 3 for an int, a string takes arg as it is, and an empty
		// arg for an int throws FormatException.
		m.Invoke(c, p.Length == 0 ? null : new[] { Convert.ChangeType(arg, p[0].ParameterType, CultureInfo.InvariantCulture) });
	}

	// A finger, and the mouse, pressed at a, moved to b and lifted.
	static void Drag(Vector2 a, Vector2 b) {
		// It takes three frames: a is pressed with Began and mouseDown, then moves to b with
		// Moved, then is released at b with Ended and mouseUp.
		var phases = new[] { TouchPhase.Began, TouchPhase.Moved, TouchPhase.Ended };
		for (int i = 0; i < 3; i++) {
			var p = i == 0 ? a : b;
			Input.mousePosition = p;
			Input.touches = new[] { new Touch { fingerId = 0, position = p, phase = phases[i] } };
			Input.mouseDown = i == 0;
			Input.mouseUp = i == 2;
			Engine.Frame();
		}
		// The release is seen for one frame only, and mouseDown has been false since the second
		// frame.
		Input.touches = new Touch[0];
		Input.mouseUp = false;
	}

	// The screen as text: the level, each active object and what a player sees of it, the markers drawn, an address opened.
	public static string Show() {
		var s = new StringBuilder("== " + Application.loadedLevelName + "\n");
		foreach (var g in Engine.objects.Where(o => o.activeInHierarchy)) s.Append(Path(g) + ": " + Look(g) + "\n");
		// Each drawn marker shows its texture name and its rect's x and y rounded to whole
		// numbers, e.g. "Enemy marker at (120, 48)".
		foreach (var (rect, texture) in Engine.drawn) s.Append(texture.name + " at (" + rect.x.ToString("0") + ", " + rect.y.ToString("0") + ")\n");
		if (Engine.url != null) s.Append("opened " + Engine.url + "\n");
		// The address is cleared once printed, so it appears after one command only.
		Engine.url = null;
		return s.ToString();
	}

	/// <summary>
	/// Names are joined up the parent chain with "/", e.g. "Manager/victoryMenu/eScore".
	/// </summary>
	static string Path(GameObject g) { return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name; }

	/// <summary>
	/// Text wins over Slider, and Slider over Image. Only an object with none of them shows its
	/// transform, and only then is a non-interactable Button noted.
	/// </summary>
	static string Look(GameObject g) {
		var text = g.GetComponent<Text>();
		var slider = g.GetComponent<Slider>();
		var image = g.GetComponent<Image>();
		var button = g.GetComponent<Button>();
		if (text) return text.text;
		if (slider) return "value " + slider.value;
		if (image) return "alpha " + image.color.a.ToString("0.##");
		return "at " + g.transform.position + " turned " + g.transform.rotation.eulerAngles + (button && !button.interactable ? " not interactable" : "");
	}

	/// <summary>
	/// Every level gets a Main Camera tagged MainCamera. Any name not matched below, such as
	/// Mission One or Mission Tutorial, is built as a mission.
	/// </summary>
	static void Build(string level) {
		var cam = Obj("Main Camera", null, "MainCamera");
		cam.AddComponent<Camera>();
		if (level == "Main Menu") MainMenu(cam);
		else if (level == "Jet Fashion") JetFashion(cam);
		else if (level == "Weapon Scene") WeaponScene();
		else if (level == "Mission Scene") MissionScene();
		else Mission(level, cam);
	}

	static GameObject Obj(string name, GameObject parent, string tag = "Untagged", bool active = true) {
		var g = new GameObject(name) { tag = tag };
		if (parent != null) g.transform.parent = parent.transform;
		g.SetActive(active);
		return g;
	}

	static T Add<T>(string name, GameObject parent, bool active = true) where T : Component { return Obj(name, parent, "Untagged", active).AddComponent<T>(); }

	static Text Label(string name, GameObject parent, string text = "") { var t = Add<Text>(name, parent); t.text = text; return t; }

	// Gives each object or component field of c that is still empty an object of its own under c's, named after the field.
	static void Wire(Component c) {
		// GetFields with no flags lists public fields only. A field already set is left alone,
		// which is why callers assign fields by hand before Wire. Fields of other types, arrays of
		// components included, are skipped, so arrays such as hm.bar must be filled by hand.
		foreach (var f in c.GetType().GetFields()) {
			if (f.GetValue(c) != null) continue;
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, Obj(f.Name, c.gameObject));
			else if (typeof(Component).IsAssignableFrom(f.FieldType)) f.SetValue(c, Part(f.FieldType, f.Name, c.gameObject));
		}
	}

	static Component Part(Type type, string name, GameObject parent) {
		var c = Obj(name, parent).AddComponent(type);
		// Only MonoBehaviour parts are wired in turn, so a script's own script fields get objects
		// too, one level deeper each time.
		if (c is MonoBehaviour) Wire(c);
		return c;
	}

	static void MainMenu(GameObject cam) {
		var menu = Add<menuScript>("Menu", null);
		// It is set before Wire, so Wire makes no other shipBox, and the Showroom is built under
		// this one.
		menu.shipBox = Obj("shipBox", menu.gameObject);
		Wire(menu);
		var room = Showroom("Showroom", menu.shipBox, cam, "Patrol Boat", "Destroyer", "Cruiser", "Battleship");
		// The transactionManager shares the Showroom's object. Wire(room) comes after Showroom has
		// set its fields, so only the ones left empty are made.
		Wire(room.gameObject.AddComponent<transactionManager>());
		Wire(room);
	}

	static void JetFashion(GameObject cam) {
		var jets = Showroom("Jets", null, cam, "F-14", "Mig-29", "Su-35");
		jets.buybutton.SetActive(false);
		Wire(jets);
	}

	// The models on their stand, the first free, and the camera circling it.
	static modelChanger Showroom(string name, GameObject parent, GameObject cam, params string[] models) {
		var mc = Add<modelChanger>(name, parent);
		mc.buybutton = Obj("buybutton", mc.gameObject);
		mc.price = Label("price", mc.buybutton);
		var stand = Obj("stand", parent);
		// For index i, price is 1500*i, power (i+1)/4, health (i+2)/5 and speed 1-i/5. So
		// "Cruiser" at i=2 is Tier 3, price 3000, power 0.75, health 0.8, speed 0.6. The stand
		// hangs from parent, not from the showroom object.
		mc.m = models.Select((n, i) => new model { name = n, tier = "Tier " + (i + 1), mesh = Obj(n, stand), price = 1500 * i,
			power = (i + 1) / 4f, health = (i + 2) / 5f, speed = 1 - i / 5f }).ToArray();
		cam.transform.position = new Vector3(12, 4, 0);
		mc.cb = cam.AddComponent<circularBehavior>();
		mc.cb.origin = stand.transform;
		mc.cb.radius = 12;
		mc.cb.speed = 0.5f;
		mc.cb.minZoom = 8;
		mc.cb.maxZoom = 16;
		return mc;
	}

	static void WeaponScene() {
		var w = Obj("Weapons", null);
		var ws = w.AddComponent<WeaponSelectionScript>();
		var arsenal = w.AddComponent<ArsenalManager>();
		var upgrades = w.AddComponent<UpgradeScript>();
		var tm = w.AddComponent<transactionManager>();
		// One NotificationScript, made and wired through Part, is shared by all three managers.
		arsenal.notify = upgrades.notify = tm.notify = (NotificationScript)Part(typeof(NotificationScript), "notify", w);
		ws.tank = Obj("tank", w);
		ws.arsenalPanel = Obj("arsenalPanel", w);
		ws.upgradePanel = Obj("upgradePanel", w);
		string[] guns = { "Minigun", "Minirocket", "Rocket" };
		// Each gun has a left and a right object on the tank, priced 1000, 2000 and 3000, and its
		// upgrade costs 500, 1000 and 1500.
		arsenal.arse = guns.Select((n, i) => new arsenal { name = n, objL = Obj(n + " L", ws.tank), objR = Obj(n + " R", ws.tank), price = 1000 * (i + 1) }).ToArray();
		arsenal.upgradepriceText = Label("upgradepriceText", ws.arsenalPanel);
		arsenal.upgradeButtonText = Label("upgradeButtonText", ws.arsenalPanel);
		upgrades.weapons = guns.Select((n, i) => new upgrade { name = n, obj = Obj(n, ws.upgradePanel), price = 500 * (i + 1) }).ToArray();
		upgrades.fireRate = Buttons("fireRate", ws.upgradePanel);
		upgrades.firePower = Buttons("firePower", ws.upgradePanel);
		upgrades.locker = Obj("locker", ws.upgradePanel);
		ws.upgradeStuff = upgrades.weapons.Select(u => u.obj).ToArray();
		// Only ws and tm are wired, so arsenal and upgrades keep just the fields set above.
		Wire(ws);
		Wire(tm);
	}

	static UpgradeButtons Buttons(string name, GameObject parent) {
		var b = Add<Button>(name, parent);
		return new UpgradeButtons { obj = b, level = Label("level", b.gameObject), price = Label("price", b.gameObject) };
	}

	static void MissionScene() {
		var l = Add<levelSelectionManager>("Levels", null);
		var g = l.gameObject;
		l.stages = new[] { "The Pacific", "The Arctic" }.Select(n => new stage { name = n, obj = Obj(n, g, "Untagged", false) }).ToArray();
		var row = Add<kSliderScript>("row", g);
		row.spaceBetweenButtons = 200;
		// Ten buttons sit on RectTransform objects, and row.buttons holds their objects in the
		// same order.
		l.missionsL = Enumerable.Range(1, 10).Select(i => Add<RectTransform>("Mission " + i, row.gameObject).gameObject.AddComponent<Button>()).ToArray();
		row.buttons = l.missionsL.Select(b => b.gameObject).ToArray();
		l.missions = Enumerable.Range(1, 10).Select(i => new Sprite { name = "Mission " + i }).ToArray();
		l.infoBar = Add<RectTransform>("infoBar", g, false).gameObject;
		l.infoBar.AddComponent<sceneLeftRight>().original = new Vector2(500, 0);
		l.infoBarTitle = Label("infoBarTitle", l.infoBar);
		l.infoBarDescription = Label("infoBarDescription", l.infoBar);
		l.infoBarReward = Label("infoBarReward", l.infoBar);
		l.infoBarPlay = Add<Button>("infoBarPlay", l.infoBar);
		l.infoBarPlayText = Label("infoBarPlayText", l.infoBarPlay.gameObject);
		l.mission = Add<Image>("mission", l.infoBar);
		l.loadingScreen = Obj("loadingScreen", g, "Untagged", false);
		l.progressBar = Add<Slider>("progressBar", l.loadingScreen);
		Wire(l);
	}

	static void Mission(string level, GameObject cam) {
		var m = Obj("Manager", null, "Manager");
		var ui = m.AddComponent<inGameUI>();
		var om = m.AddComponent<objectivesManager>();
		var hm = m.AddComponent<HealthManager>();
		ui.startMenu = Obj("startMenu", m);
		ui.pauseMenu = Obj("pauseMenu", m);
		ui.victoryMenu = Obj("victoryMenu", m);
		ui.eBomber = Label("eBomber", ui.victoryMenu, "Bombers: ");
		ui.eEnemy = Label("eEnemy", ui.victoryMenu, "Enemies: ");
		ui.efriend = Label("efriend", ui.victoryMenu, "Friends: ");
		ui.eScore = Label("eScore", ui.victoryMenu, "Score: ");
		ui.warningMenu = Obj("warningMenu", m);
		ui.warningText = Label("warningText", ui.warningMenu);
		// Index 0 of each array sits on the start menu and index 1 on the pause menu.
		om.title = new[] { Label("title", ui.startMenu), Label("title", ui.pauseMenu) };
		om.description = new[] { Label("description", ui.startMenu), Label("description", ui.pauseMenu) };
		hm.bar = Enumerable.Range(1, 10).Select(i => Add<RectTransform>("bar " + i, m)).ToArray();
		hm.timeDelay = 1;
		Wire(ui);
		// Wire(ui) fills these fields when they are still empty, so hiding them has to follow it.
		foreach (var g in new[] { ui.tutorialSwipe, ui.tutorialShoot, ui.EndingMusic, ui.EndingSadMusic }) g.SetActive(false);
		Wire(om);
		Wire(hm);
		Wire(m.AddComponent<transactionManager>());

		Obj("Spawn Point", null, "Spawn Point").transform.position = new Vector3(0, 10, -150);
		var sm = Add<SpawnManager>("Spawner", null);
		// Each list holds one inactive plane: Enemy does 10 damage, Bomber 30 and Ally 0.
		sm.normalEnemies = new[] { Plane("Enemy", 10, hm) };
		sm.heavyEnemies = new[] { Plane("Bomber", 30, hm) };
		sm.notEnemies = new[] { Plane("Ally", 0, hm) };
		sm.spawnXrange = new[] { -40f, 40f };
		// Mission One and Mission Two get 60 as the first entry, and every other mission gets 98.
		// The second entry is 98 everywhere.
		sm.percentage = new[] { level == "Mission One" || level == "Mission Two" ? 60 : 98, 98 };

		var turret = Add<rotatoryScript>("Turret", null);
		turret.rotMultiplyer = 100;
		turret.theClamp = new Vector3(30, 60, 0);
		var guns = Add<UpgradeManager>("Guns", turret.gameObject);
		Wire(guns);
		// The six gun objects come from Wire(guns), and each one gets a launcher and a recoil
		// script.
		foreach (var gun in new[] { guns.minigunL, guns.minigunR, guns.minirocketL, guns.minirocketR, guns.rocketL, guns.rocketR }) {
			gun.AddComponent<WeaponLauncher>();
			var recoil = gun.AddComponent<RecoilScript>();
			recoil.recoilZ = 0.5f;
			recoil.incrementZ = 0.05f;
		}
		foreach (var bullet in new[] { guns.minigunBullet, guns.rocketBullet }) {
			bullet.AddComponent<Damage>();
			bullet.SetActive(false);
		}

		var reload = Add<ReloaderScript>("reloadPanel", null);
		reload.delay = 3;
		Wire(reload);
		Add<timerScript>("smoke", null).delay = 5;
		var sea = Add<waterMover>("Sea", null);
		sea.hotlineBling = new Vector3(0, 0, -0.2f);
		sea.distance = 20;

		cam.transform.position = new Vector3(0, 5, 0);
		// Turned 180 about y, the camera at z 0 faces -z, toward the spawn point at z -150, from
		// which the planes fly along +z.
		cam.transform.rotation = Quaternion.Euler(0, 180, 0);
		// There is one 32 by 32 marker per plane tag, named e.g. "Enemy marker", which is the name
		// Show prints when one is drawn.
		cam.AddComponent<GUIScript>().TargetTexture = new[] { "Ally", "Enemy", "Bomber" }.Select(n => new Texture2D(32, 32) { name = n + " marker" }).ToArray();
	}

	// A plane template, flying at the ship along +z.
	static GameObject Plane(string tag, int damage, HealthManager hm) {
		var p = Obj(tag, null, tag, false);
		var e = p.AddComponent<enemyMover>();
		e.hm = hm;
		e.damage = damage;
		e.direction = new Vector3(0, 0, 6);
		p.AddComponent<Rigidbody>().useGravity = false;
		return p;
	}
}
