/*
 * Drives the scene through text commands via Scene.Run and matches the printed state line; each
 * test starts with Scene.Build because the scene and network records are static.
 */
using Xunit;

public class VehicleDamageTests
{
	[Fact]
	public void LethalDamageKillsTheDriverAndRespawnsTheVehicle()
	{
		Scene.Build(false, false);
		Assert.StartsWith("vehicle 40 | vehicles 1 | driver inside", Scene.Run("damage 60"));
		// Health goes 100, 40, -20; the second hit must remove the vehicle from handler and room,
		// spawn its wreck and destroy both driver and vehicle.
		Assert.StartsWith("vehicle -20 | vehicles 0 | driver out, health -9900, killer  | room [] | instantiated [Jeep, JeepWreck] | destroyed [Player, Jeep]", Scene.Run("damage 60"));
		Assert.False(Scene.driver.activeSelf);
	}

	[Fact]
	public void DamageByAPlayerHitsOnlyADrivenVehicle()
	{
		Scene.Build(false, false);
		Scene.Run("exit");
		// After exit, the undriven vehicle ignores a player's 120 hit and stays at 100.
		Assert.StartsWith("vehicle 100 ", Scene.Run("hit 120 2"));
		Scene.Build(false, false);
		Assert.Contains("killer 2 | room [] | instantiated [Jeep, JeepWreck]", Scene.Run("hit 120 2"));
	}

	[Fact]
	public void StayingOutsideThePerimeterKillsTheDriver()
	{
		Scene.Build(false, false);
		Assert.Contains("OUT OF BATTLE PERIMETER", Scene.Run("leave"));
		Scene.Run("wait 5");
		Assert.DoesNotContain("OUT OF BATTLE PERIMETER", Scene.Run("enter"));
		Scene.Run("leave");
		Assert.Contains("driver inside", Scene.Run("wait 5"));
		// After five seconds out, back inside, then out again, only 5 + 6 = 11 seconds on the
		// second stay kills the driver, while the vehicle stays listed in the room.
		Assert.Contains("driver out, health -99900, killer  | room [Jeep] | instantiated [PlayerRagdoll] | destroyed [Player]", Scene.Run("wait 6"));
	}

	[Fact]
	public void TheScreenShowsDamageToTheDriverAndHitsToTheShooter()
	{
		Scene.Build(false, false);
		Assert.EndsWith("screen [BloodyScreen 2]", Scene.Run("damage 10"));
		// The overlay alpha, printed as 2, falls to 1.6 after a 0.1-second frame.
		Assert.EndsWith("screen [BloodyScreen 1.6]", Scene.Run("wait 0.1"));
		Scene.Build(false, true);
		Assert.EndsWith("screen [HitMark 2]", Scene.Run("hit 20 1"));
	}

	[Fact]
	public void OnlyTheOwnerDestroysTheVehicleAndOnlyOnce()
	{
		Scene.Build(false, false);
		Scene.Run("damage 120");
		Scene.Run("damage 10");
		Assert.Single(PhotonNetwork.instantiated, name => name == "JeepWreck");
		Scene.Build(false, true);
		Assert.Contains("vehicles 1 | driver out, health -9900, killer  | room [] | instantiated [Jeep] | destroyed [Player]", Scene.Run("damage 120"));
	}

	[Fact]
	public void AHelicopterIsDestroyedThroughItsOwnBranch()
	{
		Scene.Build(true, false);
		Assert.Contains("vehicles 0 | driver out, health -9900, killer  | room [] | instantiated [Helicopter, HelicopterWreck] | destroyed [Player, Helicopter]", Scene.Run("damage 120"));
	}
}
