using UnityEngine;

// The gun the agent holds out when it shoots (none drawn until then).
public class Gun : MonoBehaviour
{
	public Agent agent;
	public GameObject visibleGun;

	void Awake()
	{
		agent = GetComponent<Agent>();
	}
//---

	public void HideGun()
	{
		if (visibleGun != null)
			visibleGun.SetActive(false);
		visibleGun = null;
	}
//---

	// The angle (0 = right) a gamepad player aims at: the aim stick's direction while it is held, else the facing.
	public float FindWeaponAngleGamepad()
	{
		if (agent.target != null && agent.target.magnitude > 0f)
			return agent.target.tr.eulerAngles.z + 90f;
		return agent.tr.eulerAngles.z;
	}
}
