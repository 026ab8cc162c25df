/*
 * Checks how PlayerData is created, saved, recovered and read against the GameDatabase tables. The
 * save tests take the persistent folder from World.Fresh and look for a file named by the player
 * id, plus a copy with BK appended. They use World.Restart so that values are read back after a
 * restart. ProgressTests indexes the upgrade tables by the player's levels and pins the star and
 * score formulas with worked numbers.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class PlayerSaveTests
{
	[Fact]
	public void A_new_player_copies_the_database_default_and_is_saved_with_a_backup()
	{
		string dir = World.Fresh();
		PlayerData player = PlayerData.defaultData;
		GameDatabase db = GameDatabase.active;
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, player.id);
		Assert.Equal(db.defaultMainPlayerData.cash, player.cash);
		// Energy starts at the first energy capacity entry, cast to int.
		Assert.Equal((int)db.energyCapacity[0].value, player.energy);
		Assert.True(File.Exists(Path.Combine(dir, player.id)));
		Assert.True(File.Exists(Path.Combine(dir, player.id + "BK")));

		player.cash = 1234;
		player.Save();
		World.Restart();
		Assert.Equal(1234, PlayerData.defaultData.cash);

		PlayerData.defaultData.Reset();
		Assert.Equal(db.defaultMainPlayerData.cash, PlayerData.defaultData.cash);
	}

	[Theory]
	[InlineData(new byte[] { 0xff, 0xff, 0xff })]
	[InlineData(new byte[0])]
	public void A_damaged_or_empty_save_falls_back_to_the_backup(byte[] pSave)
	{
		string dir = World.Fresh();
		PlayerData.defaultData.cash = 777;
		// The backup is written before the main file is overwritten, so recovery has a copy
		// holding 777 to fall back on.
		PlayerData.defaultData.SaveBackup();
		File.WriteAllBytes(Path.Combine(dir, SystemInfo.deviceUniqueIdentifier), pSave);

		World.Restart();
		Assert.Equal(777, PlayerData.defaultData.cash);
		Assert.Equal(SystemInfo.deviceUniqueIdentifier, PlayerData.defaultData.id);
		// The backup stays loadable by its own name after the main save failed.
		Assert.Equal(777, PlayerData.Load(SystemInfo.deviceUniqueIdentifier + "BK").cash);
	}

	[Fact]
	public void The_AI_profile_is_its_own_save()
	{
		string dir = World.Fresh();
		PlayerData ai = PlayerData.Load("AI");
		Assert.Equal("AI", ai.id);
		Assert.True(File.Exists(Path.Combine(dir, "AI")));
		// Loading AI creates its own file and a separate object from the default player.
		Assert.NotSame(PlayerData.defaultData, ai);
	}
}

public class ProgressTests
{
	[Fact]
	public void Progress_upgrades_and_values_come_from_the_tables_by_the_players_levels()
	{
		World.Fresh();
		PlayerData player = PlayerData.defaultData;
		GameDatabase db = GameDatabase.active;

		Assert.False(player.GetProgress("1.2").isUnlocked);
		StageProgress p = player.GetProgress("1.2", true);
		p.stars = 2;
		player.SetProgress("1.2", p);
		Assert.Equal(2, player.GetProgress("1.2").stars);

		player.defenseLevel = 1;
		player.energyLevel = 2;
		// Levels index the tables directly: defenseLevel 1 reads defenseUpgrade[1], and
		// energyLevel 2 reads energyCapacity[2].
		Assert.Equal(db.defenseUpgrade[1].value, player.GetDefenseUpgrade().value);
		Assert.Equal(db.energyCapacity[2].value, player.GetEnergyUpgrade().value);
		Assert.Equal(db.walletCapacityUpgrade[player.walletCapacity].maxCash, player.GetWalletCapacityUpgrade().maxCash);

		Assert.Equal(0, player.GetCharacterUpgradeCount("Fruit&Veges", "Carrot"));
		player.UpgradeCharacter("Fruit&Veges", "Carrot");
		Assert.Equal(1, player.GetCharacterUpgradeCount("Fruit&Veges", "Carrot"));
		CharacterData carrot = db.GetCharacterData("Fruit&Veges", "Carrot");
		// GetCharacterUpgradeCount takes the category then the name, while GetCharacterData takes
		// the name then the category; one upgrade reads upgrades[0].
		Assert.Equal(carrot.upgrades[0].baseHitpoints, player.GetCharacterData("Carrot", "Fruit&Veges").baseHitpoints);

		player.SetCharacterUnlocked("Mushroom", true);
		Assert.True(player.GetCharacterUnlocked("Mushroom"));
		Assert.False(player.GetCharacterUnlocked("Potato"));

		// Writing a key twice keeps the last value, and a missing key returns the given default.
		player.SetStrValue("k", "v");
		player.SetFltValue("f", 2.5f);
		player.SetStrValue("k", "w");
		Assert.Equal("w", player.GetStrValue("k"));
		Assert.Equal(2.5f, player.GetFltValue("f"));
		Assert.Equal("d", player.GetStrValue("none", "d"));
	}

	[Theory]
	[InlineData(1000, 1200, 100f, 3)]
	[InlineData(1000, 900, 200f, 1)]
	[InlineData(1000, 1000, 150f, 2)]
	[InlineData(1000, 10, 100f, 2)]
	public void Stars_add_the_target_and_time_halves(int pTarget, int pPoints, float pTime, int pStars)
	{
		// The rows fit one star, plus one for reaching the target and one for the time. 1200 of
		// 1000 in 100 gives 3, 900 in 200 gives 1, exactly 1000 in 150 gives 2, and 10 points in
		// 100 gives 2.
		Assert.Equal(pStars, StageProgress.ComputeStar(pTarget, pPoints, pTime));
	}

	[Fact]
	public void The_score_is_points_plus_ten_thousand_over_the_game_time()
	{
		Assert.Equal(600, StageProgress.ComputeScore(500, 100f));
		// 500 plus 10000 over 100 is 600; 50 plus 10000 over 40 uses integer division, 250, for
		// 300.
		Assert.Equal(50 + 10000 / 40, StageProgress.ComputeScore(50, 40f));
	}
}
