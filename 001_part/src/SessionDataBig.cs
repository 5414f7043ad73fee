using UnityEngine;

public class SessionDataBig : MonoBehaviour
{
	public int totalDeaths;
}
