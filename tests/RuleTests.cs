/*
 * Checks the refusals, limits and branches that the jobs in JobTests rely on, such as short money,
 * maximum levels, locked missions, clamped zoom and aim, and first-run hints. It drives the game
 * the same way, with Game.Start, Game.Do and Game.Show, and uses JobTests' Find, Get and Launch
 * through the static import.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static JobTests;

// The rules, branches and refusals that the jobs rest on.
public class RuleTests {
	public RuleTests() { PlayerPrefs.DeleteAll(); }

	[Fact]
	public void MainMenuShowsWhatWasSavedAndQuits() {
		// A Virgin value of 1 marks a returning player, so the welcome changes and, in the mission
		// test below, the swipe hint is skipped.
		PlayerPrefs.SetInt("Virgin", 1);
		PlayerPrefs.SetInt("Sound", 0);
		PlayerPrefs.SetInt("Invert", 0);
		Game.Start("Main Menu");
		var screen = Game.Show();
		Assert.Contains("Menu/startingText: Welcome Back, Commander\n", screen);
		Assert.Contains("Menu/sOffBtn:", screen);
		Assert.Contains("Menu/iOffBtn:", screen);
		Do("wait 3.1");
		Assert.DoesNotContain("StartingBox", Game.Show());
		Do("click Menu buttPlug Yes");
		Assert.True(Engine.quit);
		Game.Start("Main Menu");
		Do("click Menu buttPlug Jet");
		Assert.DoesNotContain("Jets/sound:", Game.Show());
	}

	[Fact]
	public void ShowroomRefusesShortMoneyAndKeepsZoomWithinLimits() {
		PlayerPrefs.SetInt("Money", 1000);
		Game.Start("Main Menu");
		Do("click Menu buttPlug Ship", "click Showroom nswitcher", "click Showroom buy");
		Assert.Contains("Showroom/notify/txt: Not Enough Money!\n", Game.Show());
		Assert.Equal((1000, 0), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("Battleship")));
		var orbit = Get<circularBehavior>("Main Camera");
		for (int i = 0; i < 20; i++) Do("click Showroom zoomIn");
		// Twenty clicks each way pin the radius at 8 and 16. The camera's distance to the point 4
		// units above the origin matches 16 to three decimals.
		Assert.Equal(8, orbit.radius);
		for (int i = 0; i < 20; i++) Do("click Showroom zoomOut");
		Assert.Equal(16, orbit.radius);
		Assert.Equal(16, Vector3.Distance(orbit.transform.position, orbit.origin.position + new Vector3(0, 4, 0)), 3);
	}

	[Fact]
	public void WalletCountsADepositUp() {
		PlayerPrefs.SetInt("Money", 100);
		Game.Start("Weapon Scene");
		Get<transactionManager>("Weapons").deposit(50);
		// A deposit of 50 on 100 is saved as 150 at once, and the label shows it after one frame.
		Assert.Equal(150, PlayerPrefs.GetInt("Money"));
		Do("wait 0.02");
		Assert.Contains("Weapons/txt: $150\n", Game.Show());
	}

	[Fact]
	public void ArsenalStopsAtTwoMounts() {
		PlayerPrefs.SetInt("Money", 5000);
		PlayerPrefs.SetInt("Minigun", 2);
		Game.Start("Weapon Scene");
		Do("click Weapons buttplug Arsenal", "click Weapons gunSelect 0", "click Weapons Upgrade");
		// With two mounts already, Upgrade shows MAX and an empty price, and it takes neither
		// money nor mounts.
		Assert.Contains("upgradepriceText: \nWeapons/arsenalPanel/upgradeButtonText: MAX\n", Game.Show());
		Assert.Equal((5000, 2), (PlayerPrefs.GetInt("Money"), PlayerPrefs.GetInt("Minigun")));
	}

	[Fact]
	public void UpgradesStopAtLevelThreeAndNeedMoney() {
		PlayerPrefs.SetInt("Money", 5000);
		PlayerPrefs.SetInt("Rocket", 1);
		PlayerPrefs.SetInt("Rocket Damage", 3);
		Game.Start("Weapon Scene");
		// Rocket Damage 3 is the top, so the upgrade is refused without charge. Owning Rocket
		// removes the locker.
		Do("click Weapons buttplug Upgrade", "click Weapons weaponChange 2", "click Weapons UpgradeFirePower");
		var screen = Game.Show();
		Assert.DoesNotContain("locker", screen);
		Assert.Contains("firePower/level: Level 3\nWeapons/upgradePanel/firePower/price: MAX\n", screen);
		Assert.Equal(5000, PlayerPrefs.GetInt("Money"));
		PlayerPrefs.SetInt("Money", 0);
		Game.Start("Weapon Scene");
		Do("click Weapons buttplug Upgrade", "click Weapons weaponChange 0", "click Weapons UpgradeFirePower");
		Assert.Contains("Weapons/notify/txt: Not Enough Money!\n", Game.Show());
		// With no money, the damage level keeps its default of 1.
		Assert.Equal(1, PlayerPrefs.GetInt("Minigun Damage", 1));
	}

	[Fact]
	public void MissionSelectionLocksUnreachedMissionsAndOpensDrillCamp() {
		Game.Start("Mission Scene");
		var screen = Game.Show();
		Assert.DoesNotContain("row/Mission 1: at (0, 0, 0) turned (0, 0, 0) not", screen);
		// Rows are 200 apart and only Mission 1 is open. Selecting row 100 shows Drill Camp, and
		// as in MissionSelection, levelSelect 0 plays the last choice, here the tutorial.
		Assert.Contains("row/Mission 2: at (200, 0, 0) turned (0, 0, 0) not interactable\n", screen);
		Do("click Levels levelSelect 2");
		Assert.Contains("infoBarPlay: at (0, 0, 0) turned (0, 0, 0) not interactable\nLevels/infoBar/infoBarPlay/infoBarPlayText: Locked\n", Game.Show());
		Do("click Levels levelSelect 100");
		Assert.Contains("infoBarTitle: Drill Camp\n", Game.Show());
		Do("click Levels levelSelect 0");
		Assert.Equal("Mission Tutorial", Application.loadedLevelName);
		Game.Start("Mission Scene");
		Do("key Escape");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void InfoBarSlidesInAndRowStopsAtItsEnds() {
		Game.Start("Mission Scene");
		Do("click Levels levelSelect 1", "click Levels Scenery 0");
		Assert.Contains("Levels/The Pacific:", Game.Show());
		// The info bar starts 400 off to the side and has slid to 0 by 0.2 seconds. A 100 pixel
		// drag moves the row by -125, and dragging back stops it at 0.
		Assert.Equal(400, Find("infoBar").transform.position.x);
		Do("wait 0.2");
		Assert.Equal(0, Find("infoBar").transform.position.x);
		Do("drag 400 100 300 100");
		Assert.Equal(-125, Find("Mission 1").transform.position.x);
		Do("drag 100 100 500 100");
		Assert.Equal(0, Find("Mission 1").transform.position.x);
		for (int i = 0; i < 4; i++) Do("drag 800 100 0 100");
		// Mission 10 sits 9 × 200 = 1800 along, so the row stops at -1800, when Mission 10 reaches
		// 0.
		Assert.Equal((-1800, 0), (Find("Mission 1").transform.position.x, Find("Mission 10").transform.position.x));
	}

	[Fact]
	public void MissionMenusPauseFailAndHintOnlyTheFirstTime() {
		PlayerPrefs.SetInt("Virgin", 1);
		Game.Start("Mission Three");
		Do("click Manager buttPlug Start", "wait 1.1");
		Assert.DoesNotContain("tutorialSwipe", Game.Show());
		Do("click Manager buttPlug Pause");
		Assert.Equal(0, Time.timeScale);
		Assert.Contains("Manager/pauseMenu/title:", Game.Show());
		Do("click Manager buttPlug Resume");
		Assert.Equal(1, Time.timeScale);
		Launch("Bomber", new Vector3(0, 10, -100));
		// The bomber warning shows as soon as the bomber is launched, with no wait.
		Assert.Contains("Manager/warningMenu/warningText: Bomber Approaching!\n", Game.Show());
		Get<HealthManager>("Manager").hit(100);
		Assert.Contains("Manager/failureMenu:", Game.Show());
		// Failure stops time just as pause does, and Restart reloads the same mission at its start
		// menu.
		Assert.Equal(0, Time.timeScale);
		Do("click Manager buttPlug Restart");
		Assert.Equal("Mission Three", Application.loadedLevelName);
		Assert.Contains("Manager/startMenu:", Game.Show());
		Do("click Manager buttPlug Quit");
		Assert.Equal("Main Menu", Application.loadedLevelName);
	}

	[Fact]
	public void MissionThreeCountsEnemyJetsOnly() {
		PlayerPrefs.SetInt("Enemy", 2);
		Game.Start("Mission Three");
		Do("click Manager buttPlug Start");
		foreach (var tag in new[] { "Enemy", "Bomber" }) Launch(tag, new Vector3(0, 10, -100)).GetComponent<enemyMover>().isHit();
		Do("wait 2");
		var screen = Game.Show();
		// With Enemy 2, a bomber adds nothing to the count, so one hit enemy gives 1 / 2 and no
		// victory.
		Assert.Contains("Manager/objTextBox: 1 / 2\n", screen);
		Assert.DoesNotContain("victoryMenu", screen);
		Launch("Enemy", new Vector3(0, 10, -100)).GetComponent<enemyMover>().isHit();
		Do("wait 2");
		Assert.Contains("victoryMenu/eBomber: Bombers: 1\nManager/victoryMenu/eEnemy: Enemies: 2\n", Game.Show());
	}

	[Fact]
	public void WavesFollowTheDifficultyAndRefill() {
		PlayerPrefs.SetInt("Difficulty", 4);
		Game.Start("Mission One");
		var spawner = Get<SpawnManager>("Spawner");
		// Difficulty 4 gives a 1 second delay, a pool of 25 and an 80 band, and Mission One never
		// puts an Ally in the pool.
		Assert.Equal((1f, 25, 80), (spawner.timeDelay, spawner.poolSize, spawner.percentage[1]));
		Assert.DoesNotContain(spawner.pool, p => p.tag == "Ally");
		var first = spawner.pool;
		spawner.poolSize = 1;
		Do("click Manager buttPlug Start", "wait 2.1");
		// Once the pool has been used up, it is replaced by a new array built with the current
		// poolSize of 1.
		Assert.NotSame(first, spawner.pool);
		Assert.Single(spawner.pool);
	}

	[Fact]
	public void TurretClampsAndFollowsTheInvertSetting() {
		PlayerPrefs.SetInt("Invert", 0);
		Game.Start("Mission One");
		Do("drag 400 240 400 300");
		// With invert off, the same 60 pixel drag pitches +12.5 instead of 347.5. A 240 pixel drag
		// stops at 30.
		Assert.Contains("Turret: at (0, 0, 0) turned (12.5, 0, 0)\n", Game.Show());
		Do("drag 400 240 400 480");
		Assert.Contains("Turret: at (0, 0, 0) turned (30, 0, 0)\n", Game.Show());
	}

	[Fact]
	public void MarkersOnlyForPlanesInRange() {
		Game.Start("Mission Three");
		Do("click Manager buttPlug Start");
		// An ally 300 units out is too far away to get a marker.
		Launch("Ally", new Vector3(0, 5, -300));
		Do("wait 0.02");
		Assert.DoesNotContain("marker", Game.Show());
	}
}
