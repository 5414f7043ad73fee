using UnityEngine;

public class Ash : ObjectReal
{
	public Ash()
	{
	}

	protected override void Awake()
	{
		base.Awake ();

		interactable = false;
		mouseable = false;
		bulletsCanPass = true;
		meleeCanPass = true;
		noLight = true;
		damageAccumulates = false;
		fireProof = true;
		noShadow = true;
	}
}
