using UnityEngine;

// A sound in the world that agents can hear for a moment ("Normal", "Attract", "Alarm"...).
public class Noise : MonoBehaviour
{
	public string noiseType = string.Empty;
	public PlayfieldObject noiseObject;
	public Agent noiseAgent;
	public bool distraction;
	public float lifeTime = 0.2f;

	void Start()
	{
		Destroy(gameObject, lifeTime);
	}
}
