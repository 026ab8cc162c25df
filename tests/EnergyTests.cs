using System;
using UnityEngine;
using Xunit;

public class EnergyTests
{
	[Fact]
	public void The_energy_view_follows_spending_and_regeneration_and_the_count_is_saved()
	{
		World.Fresh();
		tk2dTextMesh label = null;
		World.Create<EnergyView>("Energy", delegate(EnergyView v) { v.mLabel = label = v.gameObject.AddComponent<tk2dTextMesh>(); });
		EngineLoop.Step();
		Assert.Equal("20", label.text);

		EnergyManager.count -= 2;
		Assert.Equal("18", label.text);
		EngineLoop.RunSeconds(EnergyManager.rate + 1);
		Assert.Equal("19", label.text);

		EngineLoop.Reset();
		World.Restart();
		Assert.Equal(19, PlayerData.defaultData.energy);
	}

	[Theory]
	[InlineData(0, 10, 950, 13)]     // three whole periods away
	[InlineData(0, 19, 3000, 20)]    // capped by level 0's capacity
	[InlineData(1, 19, 3000, 25)]    // level 1 holds more
	public void Energy_comes_back_one_unit_a_period_while_away_up_to_the_capacity_of_its_level(int pLevel, int pEnergy, int pAway, int pExpected)
	{
		World.Fresh();
		PlayerData.defaultData.energyLevel = pLevel;
		PlayerData.defaultData.energy = pEnergy;
		PlayerPrefs.SetString("lstGen", DateTimeOffset.Now.AddSeconds(-pAway).ToString());
		Assert.Equal(pExpected, EnergyManager.count);
		Assert.Equal((int)GameDatabase.active.energyCapacity[pLevel].value, EnergyManager.max);

		// A new scene gets a new manager: the same time away is not credited again, and the next
		// unit comes when the period begun while away is over.
		Application.LoadLevel("Mainmenu");
		EngineLoop.Step();
		Assert.Equal(pExpected, EnergyManager.count);
		float rest = EnergyManager.rate - pAway % EnergyManager.rate;
		EngineLoop.RunSeconds(rest - 2);
		Assert.Equal(pExpected, EnergyManager.count);
		EngineLoop.RunSeconds(4);
		Assert.Equal(Math.Min(pExpected + 1, EnergyManager.max), EnergyManager.count);
	}
}
