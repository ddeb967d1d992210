/*
 * Checks the rules for damage, healing, kill scoring, sprees, bonus sorting and bot weapon choice.
 * Most tests start from Bot(), which loads a three-player level and freezes both bots' AI so that
 * values change only through the calls under test.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

public class RuleTests {
	/// <summary>
	/// Disabling AIscript on Bot_0 and Bot_1 keeps the bots from moving or firing between asserts.
	/// </summary>
	static UnitStatus Bot () {
		World.Load(1, 3);
		Engine.Frame();
		World.Get<AIscript>("Bot_0").enabled = World.Get<AIscript>("Bot_1").enabled = false;
		return World.Get<UnitStatus>("Bot_0");
	}

	[Fact]
	public void DamageGoesToArmorAndHalfToHealthIsQuarteredOnSelfAndKillsAtZero () {
		UnitStatus unit = Bot();
		unit.armor = 10;
		// Per the asserts, 40 damage against 10 armor leaves armor at 0 and health at 80.
		unit.ApplyDamage(40, 0);
		Assert.Equal(80, unit.health);
		Assert.Equal(0, unit.armor);
		// Self-inflicted damage of 40 takes only 10 health, a quarter.
		unit.ApplyDamage(40, unit.id);
		Assert.Equal(70, unit.health);
		// Health 70 minus 69 leaves 1, so the unit lives until the next point of damage.
		unit.ApplyDamage(69, 0);
		Assert.True(unit.alive);
		unit.ApplyDamage(1, 0);
		Assert.False(unit.alive);
	}

	[Fact]
	public void HealPastHundredIsUndoneUnlessHealthUpAndBothCapAtTwoHundred () {
		UnitStatus unit = Bot();
		unit.health = 90;
		// Healing 90 by 25 without the health-up flag leaves health at 90.
		unit.ApplyBonus(25, false, 0, new int[4]);
		Assert.Equal(90, unit.health);
		unit.ApplyBonus(150, true, 250, new int[] { 1, 2, 3, 4 });
		Assert.Equal(200, unit.health);
		Assert.Equal(200, unit.armor);
		// Each ammo slot is expected to gain 150, 60, 30 and 10 in order.
		Assert.Equal(new int[] { 151, 62, 33, 14 }, unit.Ammo);
	}

	[Fact]
	public void SelfKillCostsAPointAndANegativeIdRecordsNothing () {
		UnitStatus unit = Bot();
		CombatLog.Killed(unit.id, unit.id);
		Assert.Equal(-1, CombatLog.score[unit.id]);
		Assert.Equal(0, CombatLog.kills[unit.id]);
		Assert.Equal(1, CombatLog.deaths[unit.id]);
		// A negative killer or victim id leaves deaths and score unchanged.
		CombatLog.Killed(-1, unit.id);
		CombatLog.Killed(unit.id, -1);
		Assert.Equal(1, CombatLog.deaths[unit.id]);
		Assert.Equal(-1, CombatLog.score[unit.id]);
	}

	[Fact]
	public void SpreeCountsKillsWithinTenSecondsAndResetsOnSlowKillsAndDeath () {
		UnitStatus killer = Bot(), victim = World.Get<UnitStatus>("Bot_1");
		victim.spree = victim.currentKills = 4;
		killer.lastKill = 5;
		// Setting lastKill to 5 puts this kill inside the ten-second window, so currentKills and
		// spree both become 1, and the victim's counts reset to 0.
		CombatLog.SpreeUpdate(killer.id, victim.id);
		Assert.Equal(1, killer.currentKills);
		Assert.Equal(1, killer.spree);
		Assert.Equal(0, victim.spree);
		Assert.Equal(0, victim.currentKills);
		killer.lastKill = 11;
		// With lastKill at 11 the kill is slow, so currentKills drops to 0 while spree still rises
		// to 2.
		CombatLog.SpreeUpdate(killer.id, victim.id);
		Assert.Equal(0, killer.currentKills);
		Assert.Equal(2, killer.spree);
	}

	[Fact]
	public void PickupJoinsHealthThenArmorThenAmmoOrNone () {
		World.Load(1, 1);
		BonusScript[] bonuses = new BonusScript[4];
		// Each row is health then armor: both positive sorts into health, zero health into armor,
		// both zero into ammo, and negative health into no list.
		int[,] kinds = { { 5, 5 }, { 0, 5 }, { 0, 0 }, { -1, 0 } };
		for (int i = 0; i < 4; i++) {
			bonuses[i] = new GameObject("bonus").AddComponent<BonusScript>();
			bonuses[i].health = kinds[i, 0];
			bonuses[i].armor = kinds[i, 1];
		}
		Engine.Frame();
		Assert.Contains(bonuses[0], GameBrain.health);
		Assert.Contains(bonuses[1], GameBrain.armor);
		Assert.Contains(bonuses[2], GameBrain.ammo);
		Assert.DoesNotContain(bonuses[3], GameBrain.health);
		Assert.DoesNotContain(bonuses[3], GameBrain.armor);
		Assert.DoesNotContain(bonuses[3], GameBrain.ammo);
	}

	[Fact]
	public void BotChoosesRocketsFarShotgunNearThenRifleThenMinigun () {
		UnitStatus unit = Bot();
		AIscript bot = unit.GetComponent<AIscript>();
		// ChooseWeapon is a non-public instance method, so it is found and invoked by reflection.
		MethodInfo choose = typeof(AIscript).GetMethod("ChooseWeapon", BindingFlags.Instance | BindingFlags.NonPublic);
		int Choose (float dist) {
			return (int)choose.Invoke(bot, new object[] { dist });
		}
		Assert.Equal(3, Choose(25));
		Assert.Equal(2, Choose(5));
		Assert.Equal(1, Choose(15));
		// With ammo only in slot 2, far and middle ranges fall back to 0, while close range still
		// picks 2.
		unit.Ammo = new int[] { 0, 0, 1, 0 };
		Assert.Equal(0, Choose(25));
		Assert.Equal(0, Choose(15));
		Assert.Equal(2, Choose(5));
	}
}
