using UnityEngine;

public class MainGUI : MonoBehaviour
{
	private GameController gc;

	public ProTip proTip;

	void Awake()
	{
		gc = GameController.gameController;

		GameObject proTipObject = new GameObject("ProTip");
		proTipObject.transform.SetParent(transform);
		proTip = proTipObject.AddComponent<ProTip>();
	}
}
