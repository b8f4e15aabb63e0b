/*
 * Plays each job of the game end to end on a freshly booted host. A test drives it with Play
 * commands such as "start", "fire", "wait 3.1" or "put ZombieGreen 0 6", then checks objects
 * reached through GameScene, HUD texts, Engine.Gui draw calls and the printed log. Where exact
 * numbers matter, Engine.Set or direct GameManager writes fix the state first. Many waits straddle
 * a delay, as 2.9 and then 0.2 more around a wave due at 3 seconds.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>One test a job of the game, played through the example host.</summary>
public class JobTests : GameTest
{
	[Fact]
	public void StartScreenThenPlay()
	{
		// The banner line is printed while the GameTest constructor boots, so it is in Log before
		// any command runs.
		Assert.Contains("AdMob banner shown", Log);
		Assert.True(GameScene.PanelStart.activeSelf);
		Assert.False(GameScene.PanelPlay.activeSelf);
		Assert.Contains("AdMob banner hidden", Play("start"));
		Assert.True(GameScene.PanelPlay.activeSelf && !GameScene.PanelStart.activeSelf);
		Assert.True(UnityEngine.Object.FindObjectOfType<RadarSystem>().enabled);
		Play("wait 3.1");
		Assert.Equal(5, SpawnZombie.currentZombie);
	}

	[Fact]
	public void WavesSpawnAtThePointsAndReuseThePools()
	{
		// With one prefab in each spawner array, a wave's single boss can only be
		// Boss_Zombie_Green.
		Engine.Set(GameScene.Spawner, "zombieBoss", new[] { GameScene.Prefabs["Boss_Zombie_Green"] });
		Engine.Set(GameScene.Spawner, "zombieNomal", new[] { GameScene.Prefabs["ZombieMelty"] });
		Play("start", "wait 2.9");
		Assert.Empty(All<ZombieHealth>());
		Play("wait 0.2");
		var wave = All<ZombieHealth>();
		Assert.Equal(5, wave.Length);
		Assert.Single(wave, z => z.gameObject.name == "Boss_Zombie_Green(Clone)");
		Assert.All(wave, z => Assert.Equal(15, Mathf.Abs(z.transform.position.x), 0.5));
		foreach (var z in wave) z.TakeDame(1000);
		// Killing with 1000 damage drops currentZombie from 5 to 0 at once, and the next wave
		// reuses these same five pooled objects.
		Assert.Equal(0, SpawnZombie.currentZombie);
		Play("wait 3.1");
		Assert.Equal(5, SpawnZombie.currentZombie);
		Assert.Equal(wave.ToHashSet(), All<ZombieHealth>().ToHashSet());
	}

	[Fact]
	public void TheStickMovesAndTurnsTheHeroAtHalfStepWhileFiring()
	{
		Play("stick 1 0", "wait 1");
		// A full stick right moves the hero 5 units a second and turns it to face positive x;
		// while firing, the step halves, so one more second reaches 7.5.
		Assert.Equal(5, HeroAt.x, 1);
		Assert.Equal(1, GameScene.Hero.transform.forward.x, 2);
		Play("fire", "wait 1");
		Assert.Equal(7.5, HeroAt.x, 1);
		Play("stop", "release", "wait 1");
		Assert.Equal(7.5, HeroAt.x, 1);
	}

	[Fact]
	public void FiringCountsDownAndReloadsFromTheReserve()
	{
		GameScene.Manager.currentAmmoGun[1] = 1;
		// With one round left, gun 1's first shot empties it, and the reload indicator stands in
		// for the ammo text until the magazine refills to 8.
		Play("next", "fire", "stop", "wait 1");
		Assert.True(GameScene.Reload[1].gameObject.activeSelf);
		Assert.False(GameScene.AmmoText[1].gameObject.activeSelf);
		Play("wait 1.1");
		Assert.Equal("8/8", Ammo(1));
		GameScene.Manager.currentAmmoGun[1] = 1;
		GameScene.Manager.maxAmmoGun[1] = 0;
		// With the reserve at 0, the last round leaves nothing to reload: the text reads 0/0 and
		// the empty sound becomes the hero's clip.
		Play("fire", "wait 0.7");
		Assert.Equal("0/0", Ammo(1));
		Assert.Same(GameScene.EmptySound[1], GameScene.Hero.GetComponent<AudioSource>().clip);
		Play("stop", "prev", "fire", "wait 1", "stop");
		Assert.Equal("8/---", Ammo(0));
		Assert.NotEmpty(All<BulletController>());
	}

	[Fact]
	public void SwitchingGunsChangesTheModelAndTheBulletsPerShot()
	{
		Play("next");
		// Gun 1 shows GunModels[2] and fires three bullets a shot; models run one index ahead of
		// guns, so gun 2 shows GunModels[3].
		Assert.Equal(1, GameScene.Hero.indexCurrentGun);
		Assert.Equal(new[] { false, false, true, false }, GameScene.GunModels.Select(g => g.activeSelf));
		Play("fire", "stop");
		Assert.Equal(3, All<BulletController>().Length);
		Play("wait 0.7", "next", "fire", "stop");
		Assert.True(GameScene.GunModels[3].activeSelf);
		Assert.Equal(4, All<BulletController>().Length);
	}

	[Fact]
	public void AGrenadeLobsExplodesAndReturnsToItsPool()
	{
		Play("put ZombieGreen 0 6", "grenade", "wait 0.5");
		Assert.Equal("2", GameScene.GrenadeText.text);
		var grenade = All<GrenadeController>().Single();
		// After the throw takes the count from 3 to 2, the grenade is above 1.5 units half a
		// second later, so it flies in an arc.
		Assert.True(grenade.transform.position.y > 1.5);
		Play("wait 1.5");
		Assert.NotEqual("100", HealthText(Zombie("ZombieGreen")));
		Play("wait 1.6");
		Assert.False(grenade.gameObject.activeSelf);
		Assert.Same(grenade.gameObject, ReuseGameObject.listGenade.Single());
	}

	[Fact]
	public void BulletsHitAndEveryBulletGoesBackToItsPool()
	{
		Play("put ZombieGreen 0 6", "fire", "stop", "wait 0.5");
		// One hit takes 25 of the zombie's 100 health.
		Assert.Equal("75", HealthText(Zombie("ZombieGreen")));
		Assert.Single(ReuseGameObject.listBulletPlayer);
		Play("stick 1 0", "wait 2", "release", "fire", "stop", "wait 1.5");
		// After 2 seconds to the right the hero faces away from the zombie; the new shot still
		// returns within 1.5 seconds and the pool holds one bullet, so that bullet was reused.
		Assert.Single(ReuseGameObject.listBulletPlayer);
		Assert.Empty(All<BulletController>());
	}

	[Fact]
	public void AZombieDiesScoresAndGoesAway()
	{
		Play("put ZombieGreen 0 6", "fire", "wait 1.3", "stop");
		ZombieHealth zombie = Zombie("ZombieGreen");
		Assert.Equal("0", HealthText(zombie));
		Assert.Equal(Color.red, Host.HealthLabel(zombie).color);
		Assert.Equal("1", GameScene.ScoreText.text);
		// Zombies placed with put are not counted by the spawner, so this death takes
		// currentZombie from 0 to -1.
		Assert.Equal(-1, SpawnZombie.currentZombie);
		Assert.InRange(zombie.GetComponent<Animator>().GetInteger("Die"), 1, 3);
		Play("wait 2.1");
		Assert.False(zombie.gameObject.activeSelf);
	}

	[Fact]
	public void MeleeZombiesChaseAndBiteOncePerHit()
	{
		Play("put ZombieGreen 0 4", "wait 1");
		Assert.Equal(2.5, Zombie("ZombieGreen").transform.position.z, 1);
		Play("wait 1.5");
		// The zombie stops 2.5 units short of the hero; its first bite lands by 2.5 seconds and
		// takes 10, the next a second later.
		Assert.Equal("90", HeroHealth);
		Play("wait 1");
		Assert.Equal("80", HeroHealth);
	}

	[Fact]
	public void BossesHealCallAndBlinkThenDropOnePickupEach()
	{
		Play("put Boss_Zombie_Green 20 0", "put ZombieGreen 20 2", "put Boss_Zombie_Hires 0 20", "put Boss_Zombie_Skeleton -20 0");
		ZombieHealth hurt = Zombie("ZombieGreen"), skeleton = Zombie("Boss_Zombie_Skeleton");
		hurt.TakeDame(50);
		Play("wait 5.5");
		Assert.Equal("50", HealthText(hurt));
		Assert.Equal(0, SpawnZombie.currentZombie);
		Assert.True(skeleton.GetComponent<NavMeshAgent>().speed == 0);
		Play("wait 0.5");
		// Between 5.5 and 6 seconds hurt gains 30, and two ZombieGreen arrive that are counted,
		// making three in all.
		Assert.Equal("80", HealthText(hurt));
		Assert.Equal(2, SpawnZombie.currentZombie);
		Assert.Equal(3, All<ZombieHealth>().Count(z => z.gameObject.name == "ZombieGreen(Clone)"));
		Vector3 at = skeleton.transform.position;
		Assert.Contains(GameObject.FindGameObjectsWithTag("blink"), p => Vector3.Distance(p.transform.position, at) < 0.2f);
		foreach (var z in All<ZombieHealth>()) z.TakeDame(1000);
		Play("wait 0.1");
		// Six zombies die but three pickups appear, one per boss, and unclaimed ones vanish within
		// 30 seconds.
		Assert.Equal(3, All<BonusController>().Length);
		Play("wait 30");
		Assert.Empty(All<BonusController>());
	}

	[Fact]
	public void SoldiersShootInTheOpenAndChaseBehindABarrier()
	{
		Play("put ZombieSolider 7 0", "wait 0.5");
		// At 7 0 the soldier walks toward the hero and hurts no one for half a second; at 0 -7 it
		// stands and fires, one shot taking 5 health.
		Assert.True(Zombie("ZombieSolider").transform.position.x < 6.8);
		Assert.Equal("100", HeroHealth);
		Play("put ZombieSolider 0 -7", "wait 0.5");
		Assert.Equal("95", HeroHealth);
		Assert.Equal(-7, Zombie("ZombieSolider").transform.position.z, 2);
		Assert.Single(ReuseGameObject.listBulletEnemy);
	}

	[Fact]
	public void PickupsGiveAmmoGrenadesAndHealth()
	{
		GameScene.Hero.GetComponent<HeroHealth>().TakeDame(70);
		Play("put AmmoGun1 0 0", "put AmmoGun2 0 0", "put GrenadeBox 0 0", "put HealthKit 0 0", "wait 0.1");
		// The hero meets these pickups at 30 health; the kit gives 40 and the grenade box 3, from
		// 3 to 6.
		Assert.Equal("8/24", Ammo(1));
		Assert.Equal("30/90", Ammo(2));
		Assert.Equal("6", GameScene.GrenadeText.text);
		Assert.Equal("70", HeroHealth);
		Assert.Empty(All<BonusController>());
		// Anything else that walks into a health kit uses it up and heals no one.
		Physics.IgnoreLayerCollision(GameScene.Enemy, GameScene.Pickup, false);
		Play("put HealthKit 5 5", "put ZombieGreen 5 5", "wait 0.1");
		Assert.Empty(All<BonusController>());
		Assert.Equal("70", HeroHealth);
	}

	[Fact]
	public void TheHeroDiesAndTheGameEnds()
	{
		// The zombie 15 behind stays alive to show on the radar; the one 6 ahead is shot for a
		// score of 1.
		Play("start", "put ZombieGreen 0 -15", "put ZombieGreen 0 6", "fire", "wait 1.3", "stop");
		Assert.Contains(Engine.Gui, g => g.Contains("Blip"));
		int from = Log.Length;
		// Damage past 0 stops at 0, and the whole game-over sequence prints within this one call,
		// with the banner hidden last.
		GameScene.Hero.GetComponent<HeroHealth>().TakeDame(150);
		string end = Log.Substring(from);
		Assert.Contains("interstitial shown", end);
		Assert.EndsWith("AdMob banner hidden" + System.Environment.NewLine, end);
		Assert.Equal("0", HeroHealth);
		Assert.True(GameScene.PanelOver.activeSelf && !GameScene.PanelPlay.activeSelf);
		Assert.Equal("Your Score: 1", GameScene.ScoreOverText.text);
		Assert.Equal(0, Time.timeScale);
		Play("wait 0.1");
		Assert.DoesNotContain(Engine.Gui, g => g.Contains("Blip"));
		Assert.Contains("YOUR_LEADERBOARD_ID 1", Play("leader"));
	}

	[Fact]
	public void EscapePausesAndResumes()
	{
		Play("key escape");
		Assert.Equal(0, Time.timeScale);
		Play("key escape");
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void HelpOpensWithAnAdAndStopsTime()
	{
		Play("start");
		Assert.Contains("interstitial shown", Play("help"));
		Assert.True(GameScene.PanelHelp.activeSelf && !GameScene.PanelPlay.activeSelf);
		Assert.Equal(0, Time.timeScale);
		Assert.DoesNotContain("interstitial", Play("help"));
		Assert.True(GameScene.PanelPlay.activeSelf && !GameScene.PanelHelp.activeSelf);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void ReplayLoadsTheSceneAnewAndKeepsTheAds()
	{
		var ads = UnityEngine.Object.FindObjectOfType<MasterCenter_IOS>();
		GameManager old = GameScene.Manager;
		// The kill and the pause make replay show that the new scene resets both the score and the
		// time scale, while the ad object is kept, not copied.
		Play("put ZombieGreen 0 6", "fire", "wait 1.2", "stop", "key escape", "replay", "wait 0.1");
		Assert.NotSame(old, GameScene.Manager);
		Assert.Equal("0", GameScene.ScoreText.text);
		Assert.Equal(1, Time.timeScale);
		Assert.Same(ads, UnityEngine.Object.FindObjectOfType<MasterCenter_IOS>());
		Assert.Single(All<MasterCenter_IOS>());
	}

	[Fact]
	public void StoreAndSocialButtonsOpenTheirPages()
	{
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer", Play("more"));
		Assert.Contains("Open URL: https://play.google.com/store/apps/details?id=com.example.game", Play("rate"));
		Assert.Contains("facebook.com/sharer/sharer.php?u=https%3A%2F%2Fplay.google.com", Play("fb"));
		Assert.Contains("twitter.com/intent/tweet?url=https%3A%2F%2Fplay.google.com", Play("twitter"));
		Assert.Contains("Open URL: https://www.instagram.com/", Play("insta"));
		Assert.Contains("Leaderboard: no scores", Play("leader"));
	}

	[Fact]
	public void InterstitialsComeFromAdMobOnceLoadedElseAppLovin()
	{
		Assert.Contains("AppLovin SDK initialised", Log);
		// The first interstitial comes from AppLovin while the AdMob one is not yet loaded; a
		// second later AdMob serves it.
		Assert.Contains("AppLovin interstitial shown", Play("help"));
		Play("help", "wait 1.1");
		Assert.Contains("AdMob interstitial shown", Play("help"));
	}

	[Fact]
	public void RemovingAdsNeedsAPaymentAndIsSaved()
	{
		string bought = Play("buy");
		// Buying without a payment fails, leaving iRemoveAds at 0, the button shown and ads on.
		Assert.Contains("Purchasing product asychronously: 'removeads'", bought);
		Assert.Contains("OnPurchaseFailed", bought);
		Assert.Equal(0, PurchaseHandle.iRemoveAds);
		Assert.True(GameScene.RemoveAdsButtons[0].activeSelf);
		Assert.Contains("interstitial shown", Play("help", "help"));
		// A completed purchase saves 1 under ShootZombiesContractAds and hides both buttons and
		// the banner; after replay the saved flag keeps every ad away.
		GameScene.Purchase.ProcessPurchase(new PurchaseEventArgs(new Product("removeads", ProductType.NonConsumable)));
		Assert.Equal(1, PlayerPrefs.GetInt("ShootZombiesContractAds"));
		Assert.False(GameScene.RemoveAdsButtons[0].activeSelf || GameScene.RemoveAdsButtons[1].activeSelf);
		Assert.EndsWith("AdMob banner hidden" + System.Environment.NewLine, Log);
		string after = Play("replay", "wait 1.1", "help", "start");
		Assert.DoesNotContain("shown", after);
		Assert.False(GameScene.RemoveAdsButtons[0].activeSelf);
		Assert.Contains("Not supported on this platform", Play("restore"));
	}

	[Fact]
	public void TheTimedSpawnerKeepsUpToItsEnemyCount()
	{
		Play("put Spawner 10 10");
		All<EnemySpawner>()[0].transform.position = new Vector3(10, 2, 10);
		// Raised to height 2, the spawner makes its first skeleton between 2.9 and 3.1 seconds at
		// that height, and has three out 12 seconds later.
		Play("wait 2.9");
		Assert.Empty(GameObject.FindGameObjectsWithTag("Skeleton"));
		Play("wait 0.2");
		Assert.Equal(2, Assert.Single(GameObject.FindGameObjectsWithTag("Skeleton")).transform.position.y);
		Play("wait 12");
		Assert.Equal(3, GameObject.FindGameObjectsWithTag("Skeleton").Length);
	}

	[Fact]
	public void CharactersDieThroughCharacterDie()
	{
		Play("put Skeleton 3 3");
		// At 60 damage the skeleton dies, reports quest progress, scores 1, disappears and leaves
		// one potion.
		string died = Play("damage Skeleton 60", "wait 0.1");
		Assert.Contains("Quest zombie1killed: 1", died);
		Assert.Equal(1, GameScene.Manager2.Score);
		Assert.Empty(GameObject.FindGameObjectsWithTag("Skeleton"));
		Assert.Single(All<PotionPickup>());
		Play("damage Hero 100", "wait 0.1");
		Assert.False(GameScene.Manager2.Playing);
		Assert.Equal(0, Time.timeScale);
		Assert.Null(GameObject.FindGameObjectWithTag("Player"));
	}

	[Fact]
	public void TheScoreHudTurnsIntoTheEndGameScreen()
	{
		Assert.Equal(new[] { "texture IconZombie (20, 20, 64, 64)", "label \"0\" (105, 20, 200, 64)" }, Engine.Gui);
		string end = Play("damage Hero 100", "wait 0.1", "wait 0.1");
		Assert.Single(end.Split('\n'), l => l == "AppLovin interstitial shown");
		Assert.Contains(Engine.Gui, g => g.StartsWith("GameOver"));
		// The game-over screen takes clicks by screen point: 480 410 opens the developer page, 480
		// 350 restarts play.
		Assert.Contains("Open URL: https://play.google.com/store/apps/developer", Play("click 480 410"));
		Play("click 480 350", "wait 0.1");
		Assert.False(Mainmenu.isReStart);
		Assert.True(GameScene.PanelPlay.activeSelf);
		Assert.Equal(1, Time.timeScale);
		Assert.True(GameScene.Manager2.Playing);
	}

	[Fact]
	public void AttackButtonsFireOnceAndThrowAGrenade()
	{
		Play("attack", "wait 0.1");
		// The attack button fires one round, 12 to 11, and leaves firing off; special throws a
		// grenade, 3 to 2.
		Assert.Equal("11/---", Ammo(0));
		Assert.False(HeroController.isDuringFire);
		Play("special", "wait 1");
		Assert.Equal("2", GameScene.GrenadeText.text);
	}

	[Fact]
	public void PotionsHealTheCharacterTheyReach()
	{
		var status = GameScene.Hero.GetComponent<CharacterStatus>();
		Play("put Potion 0 0", "wait 0.1");
		Assert.Equal(120, status.HP);
		Assert.Empty(All<PotionPickup>());
		Play("put HealingPotion 0 0 Hero", "wait 1");
		// The potion pickup set HP to 120; a healing potion on the hero reaches 130 within a
		// second, heals no more, and is gone by about 3 seconds.
		Assert.Equal(130, status.HP);
		Assert.Single(All<PotionHealing>());
		Play("wait 2.1");
		Assert.Equal(130, status.HP);
		Assert.Empty(All<PotionHealing>());
	}

	[Fact]
	public void TheRadarShowsEnemiesInRange()
	{
		Play("put ZombieGreen 10 0", "put ZombieGreen 0 -60", "wait 0.1");
		Assert.DoesNotContain(Engine.Gui, g => g.Contains("Blip"));
		Play("start", "wait 0.1");
		// Only the zombie 10 away is drawn, as a 6 by 6 blip; the one 60 away is out of radar
		// range.
		Assert.Single(Engine.Gui, g => g.Contains("Blip"));
		Assert.Contains(Engine.Gui, g => g.StartsWith("texture Blip (89") && g.EndsWith(", 77, 6, 6)"));
	}
}
