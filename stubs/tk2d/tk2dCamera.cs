// Stand-in for tk2dCamera (2D Toolkit): the pixel-perfect wrapper of the object's Camera; it holds the zoom factor.
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class tk2dCamera : MonoBehaviour
{
	public float ZoomFactor = 1f;

	public Camera ScreenCamera { get { return GetComponent<Camera>(); } }
}
