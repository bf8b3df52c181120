/*
 * Holds a helicopter's driver and driven flag; ExitVehicle clears both, leaving the seat empty.
 */
using UnityEngine;

public class HelicopterBehaviour : Photon.MonoBehaviour {

	public GameObject kind;
	public VehicleSpawner origin;
	public GameObject PlayerInside;
	public bool IsBeingDriven;

	public void ExitVehicle()
	{
		PlayerInside = null;
		IsBeingDriven = false;
	}
}
