using UnityEngine;

// A window in a wall. Its helper (child "WindowHelper") is made when it wakes; the spawner places and wires it.
public class Window : ObjectReal
{
	public WindowHelper windowHelper;
	public string windowHelperDir = string.Empty;
	public string wallMaterial = string.Empty;
	public bool hitWindowOnce;

	protected override void Awake()
	{
		base.Awake();

		interactable = false;
		noLight = true;
		customShadow = true;
		damageThreshold = 30;

		Transform helperTr = tr.Find("WindowHelper");
		GameObject helperObject = helperTr != null ? helperTr.gameObject : new GameObject("WindowHelper");
		helperObject.transform.SetParent(tr, false);
		windowHelper = helperObject.GetComponent<WindowHelper>();
		if (windowHelper == null)
		{
			windowHelper = helperObject.AddComponent<WindowHelper>();
		}
		windowHelper.window = this;
	}
//---

	// The first hit breaks the glass: bullets and blasts go through after that. A strong one takes the window out.
	public override void DamagedObject(PlayfieldObject damagerObject, float damageAmount)
	{
		base.DamagedObject(damagerObject, damageAmount);

		if (!hitWindowOnce && damageAmount > 0f)
		{
			hitWindowOnce = true;
			bulletsCanPass = true;
			spr.SetSprite(direction == "E" || direction == "W" ? "WindowNSBroken" : "WindowBroken");
			gc.audioHandler.Play(this, "WindowDamage");
		}
		if (damageAmount >= damageThreshold)
		{
			DestroyMe(damagerObject);
		}
	}
}
