/*
 * Takes damage off a player's health. At zero or below, it stores the killer, and the owning
 * client destroys the player; TotalDamage then also spawns a ragdoll.
 */
using UnityEngine;

public class PlayerDamage : Photon.MonoBehaviour {

	public float Health = 100;
	public GameObject PlayerRagdoll;
	public PhotonPlayer Killer;

	public void TotalDamage(float damage)
	{
		TotalDamageWithoutRagdoll(damage);
		if (Health <= 0 && photonView.isMine)
		{
			PhotonNetwork.Instantiate(PlayerRagdoll.name, transform.position, Quaternion.identity, 0);
		}
	}

	public void TotalDamageWithoutRagdoll(float damage)
	{
		TotalDamageWithoutRagdoll(damage, null);
	}

	public void TotalDamageWithoutRagdoll(float damage, PhotonPlayer damager)
	{
		Health -= damage;
		if (Health <= 0)
		{
			Killer = damager;
			if (photonView.isMine)
			{
				PhotonNetwork.Destroy(gameObject);
			}
		}
	}
}
