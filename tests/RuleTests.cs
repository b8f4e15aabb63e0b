/*
 * Pins down the rules the jobs rest on, each on a freshly booted host: a test sets a value
 * directly or places objects with Play commands, then reads back HUD text, label colours, the
 * selected gun or animator state.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on.</summary>
public class RuleTests : GameTest
{
	[Fact]
	public void AReloadTakesNoMoreThanTheReserveHolds()
	{
		GameScene.Manager.currentAmmoGun[1] = 1;
		GameScene.Manager.maxAmmoGun[1] = 3;
		Play("next", "fire", "stop", "wait 2.1");
		// With 1 round left and 3 in reserve, one shot and a reload give 3/0, since the refill
		// takes only what the reserve holds.
		Assert.Equal("3/0", Ammo(1));
		GameScene.Manager.currentAmmoGun[0] = 1;
		Play("prev", "fire", "stop", "wait 1.8");
		// Gun 0 refills to 12 while its reserve field stays 0.
		Assert.Equal("12/---", Ammo(0));
		Assert.Equal(0, GameScene.Manager.maxAmmoGun[0]);
	}

	[Fact]
	public void ComboWavesPairEachBossWithItsChildType()
	{
		Engine.Set(GameScene.Spawner, "isUseCombo", true);
		Play("start", "wait 3.1");
		string[] names = All<ZombieHealth>().Select(z => z.gameObject.name.Replace("(Clone)", "")).ToArray();
		string[][] combos = { new[] { "Boss_Zombie_Green", "ZombieGreen" }, new[] { "Boss_Zombie_Hires", "ZombieMelty" }, new[] { "Boss_Zombie_Skeleton", "ZombieSolider" } };
		string[] combo = combos.Single(c => c[0] == names[0]);
		Assert.Equal(new[] { combo[0], combo[1], combo[1], combo[1], combo[1] }, names);
	}

	[Fact]
	public void GunSwitchingSnapsToAChildAndWrapsAround()
	{
		Play("scroll 0.2");
		Assert.Equal(1, GameScene.Hero.indexCurrentGun);
		// The list snaps to its nearest child, so 0.2 lands on 0.5 and gun 1, and 0.9 on gun 2.
		Assert.Equal(0.5f, GameScene.ScrollView.horizontalNormalizedPosition);
		Play("scroll 0", "scroll 0.9");
		Assert.Equal(2, GameScene.Hero.indexCurrentGun);
		// Next and prev wrap around the three guns; while firing, scrolling leaves the gun
		// unchanged.
		Play("next");
		Assert.Equal(0, GameScene.Hero.indexCurrentGun);
		Play("prev");
		Assert.Equal(2, GameScene.Hero.indexCurrentGun);
		Play("fire", "scroll 0");
		Assert.Equal(2, GameScene.Hero.indexCurrentGun);
	}

	[Fact]
	public void GrenadeDamageFallsOffWithTheDistanceToEachZombie()
	{
		Play("put ZombieGreen 0 12.5", "put ZombieGreen 2.5 10", "put ZombieGreen 0 10", "put Grenade 0 10", "wait 0.04");
		var zombies = All<ZombieHealth>();
		// A blast at 0 10 leaves the zombie beneath it at 0 and takes 65 from each of the two 2.5
		// units away.
		Assert.Equal(new[] { "35", "35", "0" }, System.Array.ConvertAll(zombies, HealthText));
	}

	[Fact]
	public void ZombieHealthTurnsFromGreenToYellowToRed()
	{
		Play("put ZombieGreen 0 20");
		ZombieHealth zombie = Zombie("ZombieGreen");
		zombie.TakeDame(20);
		Assert.Equal(Color.green, Host.HealthLabel(zombie).color);
		zombie.TakeDame(50);
		Assert.Equal(Color.yellow, Host.HealthLabel(zombie).color);
		zombie.TakeDame(1);
		// Health 80 shows green, 30 yellow and 29 red.
		Assert.Equal(Color.red, Host.HealthLabel(zombie).color);
		Assert.Equal("29", HealthText(zombie));
	}

	[Fact]
	public void HeroHealthStaysBetweenZeroAndItsMaximum()
	{
		var health = GameScene.Hero.GetComponent<HeroHealth>();
		health.AddHealth(50);
		Assert.Equal("100", HeroHealth);
		health.TakeDame(130);
		Assert.Equal("0", HeroHealth);
	}

	[Fact]
	public void ADeadSoldierStartsItsDeathOnce()
	{
		Play("put ZombieSolider 0 20", "wait 0.1");
		ZombieHealth soldier = Zombie("ZombieSolider");
		soldier.TakeDame(100);
		var deaths = new HashSet<int>();
		for (int i = 0; i < 30; i++)
		{
			Play("wait 0.02");
			deaths.Add(soldier.GetComponent<Animator>().GetInteger("Die"));
		}
		// Over thirty frames after death the Die value never changes, so the death starts once.
		Assert.Single(deaths);
	}
}
