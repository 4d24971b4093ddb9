/*
 * Plays each of the game's jobs from end to end by loading a level with Game.Start, feeding it
 * text commands through Game.Do, and reading the screen text from Game.Show or the saved
 * PlayerPrefs. The Engine, Time, Input and PlayerPrefs stubs are static, so every test shares
 * them. That is why parallel runs are turned off and each test begins with empty prefs. Find, Get
 * and Launch are shared with RuleTests through a static import.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test for each job of the game, played through the example's levels and commands.
public class JobTests {
	/// <summary>
	/// xUnit makes a new instance for each test, so this clears prefs left by the test before, and
	/// unset keys fall back to their defaults.
	/// </summary>
	public JobTests() { PlayerPrefs.DeleteAll(); }

	/// <summary>
	/// Runs the commands in order, each one finishing before the next starts.
	/// </summary>
	internal static void Do(params string[] commands) { foreach (var c in commands) Game.Do(c); }
	/// <summary>
	/// This searches every object in Engine.objects, inactive and destroyed ones included, so
	/// hidden objects can be read. It throws if no object has the name.
	/// </summary>
	internal static GameObject Find(string name) { return Engine.objects.First(o => o.name == name); }
	/// <summary>
	/// Gives null when the object has no such component.
	/// </summary>
	internal static T Get<T>(string name) where T : Component { return Find(name).GetComponent<T>(); }

	// A plane from the spawner's templates, launched as the spawner does.
	internal static GameObject Launch(string tag, Vector3 at) {
		var sm = Get<SpawnManager>("Spawner");
		var template = sm.normalEnemies.Concat(sm.heavyEnemies).Concat(sm.notEnemies).First(t => t.tag == tag);
		// The copy is active only if the template is, so SetActive(true) is what sends OnEnable to
		// its scripts through Engine.Enable.
		var plane = (GameObject)Object.Instantiate(template, at, Quaternion.identity);
		plane.SetActive(true);
		return plane;
	}

	/// <summary>
	/// Both toggles store 0, so with defaults of 1 a sum of 0 proves both were set. Escape is held
	/// for the frames of the wait, and GetKeyDown is true on the first of them, so the quit box
	/// opens and exactly one interstitial is counted.
	/// </summary>
	[Fact]
	public void MainMenu() {
		Game.Start("Main Menu");
		Assert.Contains("Menu/startingText: Welcome Commander\n", Game.Show());
		Do("click Menu buttPlug Sound On", "click Menu buttPlug Invert On", "click Menu buttPlug Setting");
		var screen = Game.Show();
		Assert.Equal(0, PlayerPrefs.GetInt("Sound", 1) + PlayerPrefs.GetInt("Invert", 1));
		Assert.Contains("Menu/sOffBtn:", screen);
		Assert.Contains("Menu/iOffBtn:", screen);
		Assert.Contains("Menu/settingsBox:", screen);
		Assert.DoesNotContain("Menu/sound:", screen);
		int ads = AdmobAd.Instance().shown;
		Input.keys.Add(KeyCode.Escape);
		Do("wait 0.1");
		Input.keys.Clear();
		Assert.Contains("Menu/quitBox:", Game.Show());
		Assert.Equal(ads + 1, AdmobAd.Instance().shown);
		Do("click Menu buttPlug No", "click Menu buttPlug Plug 2");
		screen = Game.Show();
		Assert.DoesNotContain("quitBox", screen);
		Assert.Contains("opened https://play.google.com/store/apps/details?id=com.dratelin.deer.stag.hunting3d", screen);
		Do("click Menu buttPlug Play");
		Assert.Equal("Weapon Scene", Application.loadedLevelName);
	}

	/// <summary>
	/// With 2000 in the wallet, the Tier 2 ship's price of 1500 leaves 500. Its buy button stays
	/// hidden after switching away and back, so the purchase is remembered.
	/// </summary>
	[Fact]
	public void Showroom() {
		PlayerPrefs.SetInt("Money", 2000);
		Game.Start("Main Menu");
		Do("click Menu buttPlug Ship", "click Showroom switcher");
		var screen = Game.Show();
		Assert.Contains("Showroom/naam: Destroyer\nMenu/shipBox/Showroom/level: Tier 2\n", screen);
		Assert.Contains("Showroom/buybutton/price: Price: 1500\n", screen);
		Assert.Contains("Showroom/powerSlider: value 0.5\n", screen);
		Do("click Showroom buy");
		Assert.Equal(500, PlayerPrefs.GetInt("Money"));
		Assert.DoesNotContain("buybutton", Game.Show());
		Do("click Showroom nswitcher", "click Showroom switcher");
		Assert.DoesNotContain("buybutton", Game.Show());
		Do("click Showroom close");
		Assert.DoesNotContain("shipBox", Game.Show());
	}

	/// <summary>
	/// A 500 charge against 300 is refused and shows a notice that is gone after about two seconds.
	/// A 200 charge then leaves 100, and the label shows it a frame later.
	/// </summary>
	[Fact]
	public void Wallet() {
		PlayerPrefs.SetInt("Money", 300);
		Game.Start("Weapon Scene");
		var wallet = Get<transactionManager>("Weapons");
		Assert.False(wallet.transact(500));
		Assert.Contains("Weapons/notify/txt: Not Enough Money!\n", Game.Show());
		Do("wait 2.1");
		Assert.DoesNotContain("notify", Game.Show());
		Assert.True(wallet.transact(200));
		Assert.Equal(100, PlayerPrefs.GetInt("Money"));
		Do("wait 0.1");
		Assert.Contains("Weapons/txt: $100\n", Game.Show());
	}

	[Fact]
	public void WeaponSceneMenu() {
		Game.Start("Weapon Scene");
		Do("click Weapons buttplug Upgrade");
		var screen = Game.Show();
		Assert.Contains("Weapons/upgradePanel:", screen);
		Assert.DoesNotContain("tank", screen);
		Do("click Weapons buttplug Back");
		screen = Game.Show();
		Assert.Contains("Weapons/tank:", screen);
		Assert.DoesNotContain("upgradePanel", screen);
		Do("click Weapons buttplug Mission");
		Assert.Equal("Mission Scene", Application.loadedLevelName);
	}

	/// <summary>
	/// The first extra Minirocket mount costs 2000, so 5000 drops to 3000 and the left launcher
	/// appears.
	/// </summary>
	[Fact]
	public void Arsenal() {
		PlayerPrefs.SetInt("Money", 5000);
		Game.Start("Weapon Scene");
		Do("click Weapons buttplug Arsenal", "click Weapons gunSelect 1");
		var screen = Game.Show();
		Assert.Contains("upgradepriceText: Cost: 2000\nWeapons/arsenalPanel/upgradeButtonText: UPGRADE\n", screen);
		Assert.Contains("tank/Minirocket R:", screen);
		Assert.DoesNotContain("tank/Minirocket L:", screen);
		Do("click Weapons Upgrade", "click Weapons gunSelect 1");
		Assert.Equal(1, PlayerPrefs.GetInt("Minirocket"));
		Assert.Equal(3000, PlayerPrefs.GetInt("Money"));
		Assert.Contains("tank/Minirocket L:", Game.Show());
	}

	/// <summary>
	/// Weapon 1 is locked while weapon 0 is not. One fire-rate upgrade takes 2000 to 1500, raises
	/// Minigun Reload to 2, and leaves fire power at level 1.
	/// </summary>
	[Fact]
	public void WeaponUpgrades() {
		PlayerPrefs.SetInt("Money", 2000);
		Game.Start("Weapon Scene");
		Do("click Weapons buttplug Upgrade", "click Weapons weaponChange 1");
		Assert.Contains("upgradePanel/locker:", Game.Show());
		Do("click Weapons weaponChange 0", "click Weapons UpgradeFireRate");
		var screen = Game.Show();
		Assert.DoesNotContain("locker", screen);
		Assert.Contains("fireRate/level: Level 2\nWeapons/upgradePanel/fireRate/price: $500\n", screen);
		Assert.Contains("firePower/level: Level 1\n", screen);
		Assert.Equal(2, PlayerPrefs.GetInt("Minigun Reload"));
		Assert.Equal(1500, PlayerPrefs.GetInt("Money"));
	}

	[Fact]
	public void MissionSelection() {
		Game.Start("Mission Scene");
		Do("click Levels levelSelect 1");
		var screen = Game.Show();
		Assert.Contains("infoBarTitle: Into The Sea\nLevels/infoBar/infoBarDescription: Rescue 1 Ally Plane\nLevels/infoBar/infoBarReward: Reward : 500$\n", screen);
		Assert.Contains("infoBarPlayText: Play\n", screen);
		var levels = Get<levelSelectionManager>("Levels");
		levels.levelSelect(0);
		Assert.Equal(0.9f, levels.progressBar.value);
		Engine.Frame();
		Assert.Equal("Mission One", Application.loadedLevelName);
		Assert.Equal("Into The Sea", PlayerPrefs.GetString("Title"));
		Assert.Equal(500, PlayerPrefs.GetInt("Reward"));
		// Rescue plus Difficulty minus 1 equals 1, so Rescue plus Difficulty must be 2.
		Assert.Equal(1, PlayerPrefs.GetInt("Rescue") + PlayerPrefs.GetInt("Difficulty") - 1);
	}

	/// <summary>
	/// The start menu holds time at 0 until Start is clicked. An ally launched near the ship ends
	/// the mission in victory, pays the 500 reward into an empty wallet, and unlocks Mission 2.
	/// </summary>
	[Fact]
	public void MissionFlow() {
		PlayerPrefs.SetInt("Mission", 1);
		PlayerPrefs.SetInt("Reward", 500);
		Game.Start("Mission One");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Manager/startMenu:", Game.Show());
		Do("click Manager buttPlug Start", "wait 1.1");
		Assert.Contains("Manager/tutorialSwipe:", Game.Show());
		Do("wait 4");
		Assert.Contains("Manager/tutorialShoot:", Game.Show());
		Launch("Ally", new Vector3(0, 10, -1));
		Do("wait 1");
		var screen = Game.Show();
		Assert.Contains("victoryMenu/efriend: Friends: 1\nManager/victoryMenu/eScore: Score: 20\n", screen);
		Assert.Equal(500, PlayerPrefs.GetInt("Money"));
		Assert.Equal(1, PlayerPrefs.GetInt("Mission 2"));
		Do("click Manager buttPlug Next");
		Assert.Equal("Mission Scene", Application.loadedLevelName);
	}

	[Fact]
	public void Objectives() {
		PlayerPrefs.SetInt("Bomber", 1);
		Game.Start("Mission Two");
		Do("click Manager buttPlug Start");
		Assert.Contains("Manager/objTextBox: 0 / 1\n", Game.Show());
		// isHit counts the bomber at once, so the objective rises from 0 / 1 to 1 / 1.
		Launch("Bomber", new Vector3(0, 10, -100)).GetComponent<enemyMover>().isHit();
		Do("wait 2");
		var screen = Game.Show();
		Assert.Contains("Manager/objTextBox: 1 / 1\n", screen);
		Assert.Contains("victoryMenu/eBomber: Bombers: 1\n", screen);
	}

	[Fact]
	public void ShipHealth() {
		Game.Start("Mission One");
		Do("click Manager buttPlug Start");
		Get<HealthManager>("Manager").hit(11);
		var screen = Game.Show();
		Assert.Contains("Manager/bar 8:", screen);
		Assert.DoesNotContain("Manager/bar 9:", screen);
		Assert.Contains("Manager/dirt: alpha 0.11\n", screen);
		Do("wait 0.1");
		Assert.Contains("Manager/bar 9:", Game.Show());
	}

	[Fact]
	public void Waves() {
		// Difficulty 3 gives a 2 second delay, a pool of 20 and a 90 band. The whole pool waits
		// inactive at z -150 until the first delay, after which exactly one plane is out.
		PlayerPrefs.SetInt("Difficulty", 3);
		Game.Start("Mission Three");
		var spawner = Get<SpawnManager>("Spawner");
		Assert.Equal((2f, 20, 90), (spawner.timeDelay, spawner.poolSize, spawner.percentage[1]));
		Assert.Equal(20, spawner.pool.Count(p => p && !p.activeSelf && p.transform.position.z == -150));
		Do("click Manager buttPlug Start", "wait 2.1");
		Assert.Single(spawner.pool, p => p.activeSelf);
		// A new pool whose every roll lands in the middle band.
		foreach (var (level, tag) in new[] { ("Mission Two", "Bomber"), ("Mission Three", "Ally") }) {
			Game.Start(level);
			spawner = Get<SpawnManager>("Spawner");
			spawner.notEnemies = Enumerable.Repeat(spawner.notEnemies[0], 100).ToArray();
			spawner.percentage = new[] { 0, 100 };
			spawner.poolSize = 1;
			// The 4.1 second wait gets past the 2 second delay, where the pool of one is rebuilt
			// from the replaced lists. The middle band then gives a Bomber in Mission Two and an
			// Ally in Mission Three.
			Do("click Manager buttPlug Start", "wait 4.1");
			Assert.Equal(tag, spawner.pool.Single().tag);
		}
	}

	[Fact]
	public void Planes() {
		Game.Start("Mission Three");
		Do("click Manager buttPlug Start");
		var enemy = Launch("Enemy", new Vector3(0, 10, -1));
		Do("wait 1");
		// The implicit bool is false once the plane is destroyed. The missing bar 10 shows that
		// its crash damaged the ship.
		Assert.False(enemy);
		Assert.DoesNotContain("Manager/bar 10:", Game.Show());
		// Hitting an ally fails the mission.
		Launch("Ally", new Vector3(0, 10, -100)).GetComponent<enemyMover>().isHit();
		Do("wait 2");
		Assert.Contains("Manager/failureMenu:", Game.Show());
	}

	[Fact]
	public void Loadout() {
		PlayerPrefs.SetInt("Rocket", 1);
		PlayerPrefs.SetInt("Minigun Reload", 3);
		PlayerPrefs.SetInt("Rocket Damage", 2);
		Game.Start("Mission One");
		var screen = Game.Show();
		Assert.Contains("Guns/minigunR:", screen);
		Assert.DoesNotContain("Guns/minigunL:", screen);
		Assert.Contains("Guns/rocketR:", screen);
		Assert.DoesNotContain("Guns/rocketL:", screen);
		Assert.DoesNotContain("Guns/minirocket", screen);
		Assert.Equal(0.1f, Get<WeaponLauncher>("minigunL").FireRate);
		Assert.Equal(2.5f, Get<WeaponLauncher>("rocketR").FireRate);
		Assert.Equal(200, Get<Damage>("rocketBullet").Damage);
		Assert.Equal(50, Get<Damage>("minigunBullet").Damage);
	}

	[Fact]
	public void TurretAim() {
		Game.Start("Mission One");
		// Dragging 60 pixels up with the default invert setting pitches the turret to 347.5, that
		// is, -12.5 degrees.
		Do("drag 400 240 400 300");
		Assert.Contains("Turret: at (0, 0, 0) turned (347.5, 0, 0)\n", Game.Show());
	}

	[Fact]
	public void TargetMarkers() {
		Game.Start("Mission Three");
		Do("click Manager buttPlug Start");
		Launch("Enemy", new Vector3(0, 5, -100));
		Launch("Bomber", new Vector3(40, 5, -10));
		Do("wait 0.02");
		var screen = Game.Show();
		Assert.Contains("Enemy marker at (384, 224)\n", screen);
		Assert.DoesNotContain("Bomber marker", screen);
	}

	[Fact]
	public void GunEffects() {
		Game.Start("Mission One");
		Do("click Manager buttPlug Start", "wait 1", "click minigunR Recoiler");
		// The click kicks the gun back past -0.4. It is home again within 0.3 seconds, and the 2.0
		// reload panel and the smoke are gone 4 seconds later.
		Assert.True(Find("minigunR").transform.localPosition.z < -0.4f);
		var screen = Game.Show();
		Assert.Contains("reloadPanel/txt: 2.0\n", screen);
		Assert.Contains("smoke:", screen);
		Do("wait 0.3");
		Assert.True(Find("minigunR").transform.localPosition.z >= 0);
		Do("wait 4");
		screen = Game.Show();
		Assert.DoesNotContain("reloadPanel", screen);
		Assert.DoesNotContain("smoke", screen);
	}

	[Fact]
	public void Sea() {
		Game.Start("Mission One");
		Do("click Manager buttPlug Start", "wait 1");
		var sea = Find("Sea").transform;
		// These ranges put the sea's speed at between 9 and 11 units a second toward z 0.
		Assert.InRange(sea.position.z, -11, -10);
		Do("wait 1");
		Assert.InRange(sea.position.z, -1, 0);
	}
}
