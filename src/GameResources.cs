/*
 * Publishes itself through a static instance set in Awake, holding a seconds setting.
 */
using UnityEngine;

public class GameResources : MonoBehaviour {

	public static GameResources instance;

	public float OutOfPerimeterSeconds = 10;

	void Awake()
	{
		instance = this;
	}
}
