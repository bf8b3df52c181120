/*
 * Tracks a networked vehicle's or helicopter's health and applies damage through Photon RPCs
 * buffered for all clients. When health reaches zero, each client kills and ejects any occupant,
 * notifies the origin and removes the active vehicle entry. Only the owning client spawns the
 * wreck and network-destroys the object. Update fades two screen overlays and, on the owner,
 * counts time spent outside the perimeter trigger before killing the occupant. Start and OnDestroy
 * keep VehicleHandler's vehicle list in step with live instances.
 */
using UnityEngine;

public class VehicleDamage : Photon.MonoBehaviour {

	public GameObject VehicleDeadRagdoll;

    public float Health = 100;

    /// <summary>
    /// Set the first time the owner handles lethal damage, so later lethal damage RPCs that arrive
    /// before the object is gone do not spawn a second wreck or destroy it again.
    /// </summary>
    private bool FinalDamageCalledAlready;

    public GUISkin guiSKin;

    public Texture2D bloodyScreen;
    public Texture2D hitMarkTexture;

    /// <summary>
    /// Each is set to 2 on a hit and decayed toward 0 in Update, and OnGUI uses it as the overlay's
    /// alpha.
    /// </summary>
    private float hitMarkFade;
    private float bloodyScreenFade;

    /// <summary>
    /// Only the owner changes this, through the trigger callbacks; Update advances the timer only
    /// while it is false.
    /// </summary>
    private bool InsidePerimeter = true;
    private float timeOutsidePerimeter = 0f;

    void Start()
    {
        VehicleHandler.instance.Vehicles.Add(this);
    }

    /// <summary>
    /// AllBuffered makes every client, including players who join later, run GetVehicleDamage and
    /// subtract from its own copy of Health.
    /// </summary>
    public void ApplyDamage(float damage)
    {
        photonView.RPC("GetVehicleDamage", PhotonTargets.AllBuffered, damage);
    }

    /// <summary>
    /// Sending the damager lets each receiver check whether it caused the hit and pass the attacker
    /// on to the occupant's death.
    /// </summary>
    public void ApplyDamage(float damage, PhotonPlayer damager)
    {
        photonView.RPC("GetVehicleDamage", PhotonTargets.AllBuffered, damage, damager);
    }

    [PunRPC]
    public void GetVehicleDamage( float damage)
    {
        VehicleBehaviour v = GetComponent<VehicleBehaviour>();
        HelicopterBehaviour h = GetComponent<HelicopterBehaviour>();
        // Health is not synchronised in any other way, so copies stay equal only while every
        // client applies the same sequence of damage RPCs.
        Health -= damage;

        if (v != null && v.photonView.isMine && v.IsBeingDriven)
        {
            bloodyScreenFade = 2;
        }
        if (h != null && h.photonView.isMine && h.IsBeingDriven)
        {
            bloodyScreenFade = 2;
        }
        

        // The cleanup in this block runs on every client that gets the RPC, not only the owner.
        if (Health <= 0)
        {
            if (v != null)
            {
                
                if (v.origin != null)
                {
                    v.origin.NotifyVehicleDestroyed();
                }
                if (v.PlayerInside != null)
                {
                    v.PlayerInside.GetComponent<PlayerNetworkController>().photonView.RPC("HideBody", PhotonTargets.All);
                    v.PlayerInside.GetComponent<PlayerDamage>().TotalDamageWithoutRagdoll(10000);
                    v.ExitVehicle();
                }

                RoomMultiplayerMenu.instance.RemoveActiveVehicle(v.kind.name);
            }
            if (h != null)
            {

               
                if (h.origin != null)
                {
                    h.origin.NotifyVehicleDestroyed();
                }
                if (h.PlayerInside != null)
                {
                    h.PlayerInside.GetComponent<PlayerNetworkController>().photonView.RPC("HideBody", PhotonTargets.All);
                    h.PlayerInside.GetComponent<PlayerDamage>().TotalDamageWithoutRagdoll(10000);
                    h.ExitVehicle();
                }

                RoomMultiplayerMenu.instance.RemoveActiveVehicle(h.kind.name);
            }


            // PhotonNetwork.Destroy removes the object on all clients, so only the owner calls it,
            // and it also creates the networked wreck.
            if (FinalDamageCalledAlready == false && photonView.isMine)
            {
                if (VehicleDeadRagdoll != null)
                {
                    PhotonNetwork.Instantiate(VehicleDeadRagdoll.name, transform.position, Quaternion.identity, 0);
                }
                FinalDamageCalledAlready = true;

                PhotonNetwork.Destroy(gameObject);
            }
        }
    }

    [PunRPC]
    public void GetVehicleDamage(float damage, PhotonPlayer damager)
    {
        VehicleBehaviour v = GetComponent<VehicleBehaviour>();
        HelicopterBehaviour h = GetComponent<HelicopterBehaviour>();

       

        // The attacking client sets the hit marker strength only when the target is being driven.
        if (PhotonNetwork.player.ID == damager.ID)
        {
            if (v != null && v.IsBeingDriven)
            {
                hitMarkFade = 2;
            }
            if (h != null && h.IsBeingDriven)
            {
                hitMarkFade = 2;
            }
        }

        // From this overload an empty vehicle or helicopter takes no damage, although the
        // attacker's hit marker has already been set.
        if (v != null && v.PlayerInside == null)
        {
            return;
        }
        if (h != null && h.PlayerInside == null)
        {
            return;
        }

        Health -= damage;


        if (v != null && v.photonView.isMine && v.IsBeingDriven)
        {
            bloodyScreenFade = 2;
        }
        if (h != null && h.photonView.isMine && h.IsBeingDriven)
        {
            bloodyScreenFade = 2;
        }
      


        if (Health <= 0)
        {
            if (v != null)
            {
                
                if (v.origin != null)
                {
                    v.origin.NotifyVehicleDestroyed();
                }
                if (v.PlayerInside != null)
                {
                    v.PlayerInside.GetComponent<PlayerNetworkController>().photonView.RPC("HideBody", PhotonTargets.All);
                    // This overload passes the damager through to the occupant's death, which the
                    // damager-less overload does not.
                    v.PlayerInside.GetComponent<PlayerDamage>().TotalDamageWithoutRagdoll(10000,damager);
                    v.ExitVehicle();
                }

                RoomMultiplayerMenu.instance.RemoveActiveVehicle(v.kind.name);
            }
            if (h != null)
            {

                
                if (h.PlayerInside != null)
                {
                    h.PlayerInside.GetComponent<PlayerNetworkController>().photonView.RPC("HideBody", PhotonTargets.All);
                    h.PlayerInside.GetComponent<PlayerDamage>().TotalDamageWithoutRagdoll(10000,damager);
                    h.ExitVehicle();
                }

                if (h.origin != null)
                {
                    h.origin.NotifyVehicleDestroyed();
                }

                RoomMultiplayerMenu.instance.RemoveActiveVehicle(h.kind.name);
            }


            if (FinalDamageCalledAlready == false && photonView.isMine)
            {
                if (VehicleDeadRagdoll != null)
                {
                    PhotonNetwork.Instantiate(VehicleDeadRagdoll.name, transform.position, Quaternion.identity, 0);
                }
                FinalDamageCalledAlready = true;

                PhotonNetwork.Destroy(gameObject);
            }
        }
    }

    void Update()
    {
        // The blend factor is deltaTime times 2, so at 60 fps each frame keeps about 0.967 of the
        // value, and 2 falls to about 1 after roughly 20 frames.
        hitMarkFade = Mathf.Lerp(hitMarkFade,0,Time.deltaTime * 2f);
        bloodyScreenFade = Mathf.Lerp(bloodyScreenFade,0,Time.deltaTime * 2f);


        if (!InsidePerimeter && photonView.isMine)
        {
            timeOutsidePerimeter += Time.deltaTime;
            // After the limit this runs on every frame while the vehicle is still outside, and the
            // empty catch discards any exception from the occupant lookup.
            if (timeOutsidePerimeter >= GameResources.instance.OutOfPerimeterSeconds)
            {
                try
                {
                    if (GetComponent<VehicleBehaviour>() != null && GetComponent<VehicleBehaviour>().PlayerInside != null)
                    {
                        GetComponent<VehicleBehaviour>().PlayerInside.GetComponent<PlayerDamage>().TotalDamage(100000);
                        GetComponent<VehicleBehaviour>().ExitVehicle();
                    }
                    if (GetComponent<HelicopterBehaviour>() != null && GetComponent<HelicopterBehaviour>().PlayerInside != null)
                    {
                        GetComponent<HelicopterBehaviour>().PlayerInside.GetComponent<PlayerDamage>().TotalDamage(100000);
                        GetComponent<HelicopterBehaviour>().ExitVehicle();
                    }
                }
                catch { }
            }
        }

    }



    public void OnTriggerExit(Collider c)
    {
        if (photonView.isMine == false)
            return;

        // The perimeter is identified only by the collider's object name.
        if (c.name == "PERIMETER")
        {
            IngameFeedback.instance.ShowFeedback("OUT OF BATTLE PERIMETER. GO BACK OR YOU WILL DIE.", 10);
            InsidePerimeter = false;
        }
    }

    public void OnTriggerEnter(Collider c)
    {
        if (photonView.isMine == false)
            return;

        if (c.name == "PERIMETER")
        {
            IngameFeedback.instance.CloseFeedback();
            // Resetting here restarts the countdown from zero on the next exit.
            timeOutsidePerimeter = 0;
            InsidePerimeter = true;
        }
    }




    void OnGUI()
    {
        // The owner sees the damage overlay, and every other client's copy draws the hit marker.
        if (photonView.isMine)
        {
            GUI.skin = guiSKin;
            GUI.color = new Color(1, 1, 1, 0.9f);
            GUI.depth = 10;

            GUI.color = new Color(1, 1, 1, bloodyScreenFade);

            if (bloodyScreen != null)
            {
                GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bloodyScreen, ScaleMode.StretchToFill);
            }
            GUI.color = new Color(1, 1, 1, 0.9f);
        }
        else
        {
            GUI.color = new Color(1, 1, 1, hitMarkFade);

            if (hitMarkTexture != null)
            {
                // A 26-pixel square offset by half its size, 13, so it sits at the centre of the
                // screen.
                GUI.DrawTexture(new Rect(Screen.width / 2 - 13, Screen.height / 2 - 13, 26, 26), hitMarkTexture, ScaleMode.StretchToFill);
            }
        }


      
    }

    void OnDestroy()
    {
        // Removal keeps the handler's list free of destroyed vehicles.
        VehicleHandler.instance.Vehicles.Remove(this);
    }
}
