// Stand-in for NGUI's UICamera (currentCamera, Raycast, lastHit), written from its callers in src.
using UnityEngine;

/// <summary>The UI's event camera: the camera of an enabled UICamera, else Camera.main.</summary>
public class UICamera : MonoBehaviour
{
	static UICamera active;

	public static RaycastHit lastHit;

	public static Camera currentCamera
	{
		get
		{
			Camera cam = active != null && active.enabled && active.gameObject.activeInHierarchy ? active.GetComponent<Camera>() : null;
			return cam != null ? cam : Camera.main;
		}
	}

	void OnEnable() { active = this; }

	/// <summary>Casts a ray from the screen point through the UI camera; true when it hits a collider (kept in lastHit).</summary>
	public static bool Raycast(Vector3 screenPos)
	{
		Camera cam = currentCamera;
		if (cam == null) return false;
		return Physics.Raycast(cam.ScreenPointToRay(screenPos), out lastHit);
	}
}
