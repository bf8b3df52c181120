/*
 * Keeps a room-wide list of vehicle names, reachable through a static instance; removal drops the
 * first match.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoomMultiplayerMenu : MonoBehaviour {

	public static RoomMultiplayerMenu instance;

	public List<string> ActiveVehicles = new List<string>();

	void Awake()
	{
		instance = this;
	}

	public void RemoveActiveVehicle(string vehicleName)
	{
		ActiveVehicles.Remove(vehicleName);
	}
}
