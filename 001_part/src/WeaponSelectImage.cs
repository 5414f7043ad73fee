using UnityEngine;
using UnityEngine.UI;

// One picture of the weapon-cycle popup (previous, current, next weapon) under a player's MainGUI. The popup shows while
// timeLeft runs down, in real time; setting timeLeft to a small value ends it.
public class WeaponSelectImage : MonoBehaviour
{
	public CanvasGroup parentCanvasGroup;
	public Image image;
	public float timeLeft;

	private float lastTime;

	void Awake()
	{
		image = GetComponent<Image>();
		parentCanvasGroup = transform.parent.GetComponent<CanvasGroup>();
	}
//---

	public void ShowWeapon(InvItem item)
	{
		image.sprite = item.itemIcon;
		parentCanvasGroup.alpha = 1f;
		timeLeft = 1f;
		lastTime = Time.unscaledTime;
	}
//---

	void Update()
	{
		if (timeLeft > 0f)
		{
			timeLeft -= Time.unscaledTime - lastTime;
			if (timeLeft <= 0f)
			{
				timeLeft = 0f;
				parentCanvasGroup.alpha = 0f;
			}
		}
		lastTime = Time.unscaledTime;
	}
}
