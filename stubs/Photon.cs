// Stand-in for Photon Unity Networking with no Photon server: this process is the only client, so an RPC runs at once, here.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Photon
{
	public class MonoBehaviour : UnityEngine.MonoBehaviour
	{
		public PhotonView photonView { get { return GetComponent<PhotonView>(); } }
	}
}

public class PunRPC : System.Attribute { }

public enum PhotonTargets { All, AllBuffered }

public class PhotonPlayer
{
	public int ID;
}

public class PhotonView : UnityEngine.MonoBehaviour
{
	/// <summary>
	/// A settable field defaulting to true here; in PUN it is read-only and follows the view's
	/// owner.
	/// </summary>
	public bool isMine = true;

	public void RPC(string methodName, PhotonTargets target, params object[] parameters)
	{
		foreach (Component component in gameObject.components.ToArray())
		{
			foreach (var method in component.GetType().GetMethods())
			{
				if (method.Name == methodName && method.IsDefined(typeof(PunRPC), true) && method.GetParameters().Length == parameters.Length)
				{
					method.Invoke(component, parameters);
				}
			}
		}
	}
}

public static class PhotonNetwork
{
	public static PhotonPlayer player = new PhotonPlayer { ID = 1 };
	public static List<string> instantiated = new List<string>(), destroyed = new List<string>();

	public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
	{
		GameObject obj = new GameObject(prefabName);
		obj.transform.position = position;
		obj.AddComponent<PhotonView>();
		instantiated.Add(prefabName);
		return obj;
	}

	public static void Destroy(GameObject obj)
	{
		destroyed.Add(obj.name);
		Object.Destroy(obj);
	}
}
