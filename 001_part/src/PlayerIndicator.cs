using UnityEngine;

// The marker that shows which player is which.
public class PlayerIndicator : MonoBehaviour
{
	public Transform tr;

	void Awake()
	{
		tr = transform;
	}
}
