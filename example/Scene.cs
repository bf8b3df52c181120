// Does the engine's and the network's part: builds the scene, sends Start, Update, OnGUI and trigger messages, and reads commands.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Every object made by Add, in creation order; Send walks this list, so the prefab object
	/// kind, made directly, never gets Start or Update.
	/// </summary>
	static List<GameObject> objects;
	public static GameObject driver;
	static GameObject vehicle;
	static Collider perimeter;
	/// <summary>
	/// Dynamic because HelicopterBehaviour and VehicleBehaviour share no base type with these
	/// fields, so the same assignments and ExitVehicle call work on either.
	/// </summary>
	static dynamic behaviour;

	public static void Main(string[] args)
	{
		// The arguments heli and remote may come in any order; each input line is one command, and
		// each output line is the state after it.
		Build(args.Contains("heli"), args.Contains("remote"));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			Console.WriteLine(Run(line));
		}
	}

	public static void Build(bool heli, bool remote)
	{
		objects = new List<GameObject>();
		// These records are static, so clearing them here lets each build, as in every test, start
		// with empty lists.
		PhotonNetwork.instantiated.Clear();
		PhotonNetwork.destroyed.Clear();
		GameObject kind = new GameObject(heli ? "Helicopter" : "Jeep");
		Add("VehicleHandler").AddComponent<VehicleHandler>();
		Add("RoomMultiplayerMenu").AddComponent<RoomMultiplayerMenu>().ActiveVehicles.Add(kind.name);
		Add("GameResources").AddComponent<GameResources>();
		Add("IngameFeedback").AddComponent<IngameFeedback>();
		driver = Add("Player");
		driver.AddComponent<PhotonView>();
		driver.AddComponent<PlayerNetworkController>();
		driver.AddComponent<PlayerDamage>().PlayerRagdoll = new GameObject("PlayerRagdoll");
		VehicleSpawner spawner = Add("VehicleSpawner").AddComponent<VehicleSpawner>();
		spawner.vehiclePrefab = kind;
		vehicle = Add(kind.name);
		// A remote build marks the vehicle as owned by another client; the driver's view keeps the
		// stub default of being mine.
		vehicle.AddComponent<PhotonView>().isMine = !remote;
		behaviour = heli ? vehicle.AddComponent<HelicopterBehaviour>() : vehicle.AddComponent<VehicleBehaviour>();
		behaviour.kind = kind;
		behaviour.origin = spawner;
		behaviour.PlayerInside = driver;
		behaviour.IsBeingDriven = true;
		VehicleDamage damage = vehicle.AddComponent<VehicleDamage>();
		damage.VehicleDeadRagdoll = new GameObject(kind.name + "Wreck");
		damage.bloodyScreen = new Texture2D { name = "BloodyScreen" };
		damage.hitMarkTexture = new Texture2D { name = "HitMark" };
		perimeter = Add("PERIMETER").AddComponent<Collider>();
		// Runs once every object exists, while Awake already ran inside each AddComponent, so
		// Start finds the instances set there.
		Send("Start");
	}

	public static string Run(string line)
	{
		string[] words = line.Split(' ');
		VehicleDamage damage = vehicle.GetComponent<VehicleDamage>();
		PlayerDamage player = driver.GetComponent<PlayerDamage>();
		switch (words[0])
		{
			case "damage": damage.ApplyDamage(float.Parse(words[1])); break;
			case "hit": damage.ApplyDamage(float.Parse(words[1]), new PhotonPlayer { ID = int.Parse(words[2]) }); break;
			case "exit": behaviour.ExitVehicle(); break;
			case "leave": vehicle.SendMessage("OnTriggerExit", perimeter); break;
			case "enter": vehicle.SendMessage("OnTriggerEnter", perimeter); break;
			case "wait": Time.deltaTime = float.Parse(words[1]); Send("Update"); break;
		}
		// Cleared before OnGUI so screen lists only what this frame drew.
		GUI.shown.Clear();
		Send("OnGUI");
		// With no killer the ID prints as nothing, giving "killer  |".
		return $"vehicle {damage.Health} | vehicles {VehicleHandler.instance.Vehicles.Count} | driver {(behaviour.PlayerInside != null ? "inside" : "out")}, health {player.Health}, killer {player.Killer?.ID} | room [{string.Join(", ", RoomMultiplayerMenu.instance.ActiveVehicles)}] | instantiated [{string.Join(", ", PhotonNetwork.instantiated)}] | destroyed [{string.Join(", ", PhotonNetwork.destroyed)}] | screen [{string.Join(", ", GUI.shown)}]";
	}

	static GameObject Add(string name)
	{
		GameObject obj = new GameObject(name);
		objects.Add(obj);
		return obj;
	}

	static void Send(string methodName)
	{
		// Objects deactivated by Destroy or HideBody drop out here and get no further messages.
		foreach (GameObject obj in objects.Where(o => o.activeSelf))
		{
			obj.SendMessage(methodName);
		}
	}
}
