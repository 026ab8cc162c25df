/*
 * Checks GameDatabase across a fresh world: the shipped data is copied to gameDB.bytes in the
 * folder World.Fresh returns, an edit survives Save and Reload, a bad or empty copy gives way to
 * the shipped data, and lookups by id behave as expected.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class DatabaseTests
{
	[Fact]
	public void The_shipped_database_is_read_saved_and_reloaded_from_the_persistent_copy()
	{
		string dir = World.Fresh();
		GameDatabase db = GameDatabase.active;
		Assert.True(File.Exists(Path.Combine(dir, "gameDB.bytes")));
		Assert.Equal("Fruit&Veges", db.charactersSets[0].id);

		db.stageList[1].energyConsumption = 42;
		db.Save();
		db.Reload();
		// Reload installs a new active instance, so the 42 must have come back from disk.
		Assert.NotSame(db, GameDatabase.active);
		Assert.Equal(42, GameDatabase.active.stageList[1].energyConsumption);
	}

	[Theory]
	[InlineData(new byte[] { 0xff, 0x01, 0x02, 0x7f })]
	[InlineData(new byte[0])]
	public void A_damaged_or_empty_persistent_copy_gives_way_to_the_shipped_database(byte[] pCopy)
	{
		string dir = World.Fresh();
		// With the persistent copy overwritten, the active database must still read the shipped
		// data.
		File.WriteAllBytes(Path.Combine(dir, "gameDB.bytes"), pCopy);
		Assert.Equal("Fruit&Veges", GameDatabase.active.charactersSets[0].id);
	}

	[Fact]
	public void Lookups_find_by_id_and_a_miss_throws_for_towers_only()
	{
		World.Fresh();
		GameDatabase db = GameDatabase.active;
		Assert.Equal("VegeCastle", db.GetTowerData("VegeCastle").id);
		Assert.Equal("MainTower", db.GetTowerData("MainTower", true).id);
		// With the second argument true, GetTowerData finds MainTower. Without it, the same lookup
		// throws.
		Assert.Throws<Exception>(() => db.GetTowerData("MainTower"));

		Assert.Equal("Rabbit", db.GetCharacterData("Animals", "Rabbit").id);
		// The other lookups return an object with null fields on a miss instead of throwing.
		Assert.Null(db.GetCharacterData("Animals", "Radish").id);
		Assert.Equal("xp100", db.GetItem("xp100").id);
		Assert.Null(db.GetItem("none").id);
		Assert.Equal("premium1", db.GetGatcha("premium1").id);
		Assert.Null(db.GetGatcha("none").units);
	}
}
