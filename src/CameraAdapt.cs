/*
 * Forces the assigned camera to a fixed 0.6 width-to-height aspect in Awake.
 */
using UnityEngine;

/// <summary>
/// 摄像机根据屏幕比例自适应
/// </summary>
public class CameraAdapt : MonoBehaviour {
	public Camera nguiCamera;

	void Awake()
	{
		if (nguiCamera != null)
		{
			nguiCamera.aspect = 0.6f;
		}
	}
}
