/*
 * Creates a new copy of its prefab at its own position when notified.
 */
using UnityEngine;

public class VehicleSpawner : MonoBehaviour {

	public GameObject vehiclePrefab;

	public void NotifyVehicleDestroyed()
	{
		PhotonNetwork.Instantiate(vehiclePrefab.name, transform.position, Quaternion.identity, 0);
	}
}
