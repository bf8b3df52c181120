/*
 * Hides the player's whole object when the HideBody RPC arrives.
 */
using UnityEngine;

public class PlayerNetworkController : Photon.MonoBehaviour {

	[PunRPC]
	public void HideBody()
	{
		gameObject.SetActive(false);
	}
}
