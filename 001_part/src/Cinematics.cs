using UnityEngine;

// A cutscene: while gc.cinematic is on, the camera looks at cameraFocus; skipping ends it and gives the control back.
public class Cinematics : MonoBehaviour
{
	private GameController gc;

	public Transform cameraFocus;

	void Awake()
	{
		gc = GameController.gameController;

		GameObject focus = new GameObject("CameraFocus");
		focus.transform.SetParent(transform);
		cameraFocus = focus.transform;
	}
//---

	public void SkipCinematic()
	{
		if (!gc.cinematic)
			return;
		gc.cinematic = false;
		if (gc.playerAgent != null)
			cameraFocus.position = gc.playerAgent.tr.position;
		gc.mainTimeScale = gc.selectedTimeScale;
	}
}
