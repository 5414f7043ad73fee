using UnityEngine;

// The gamepad cursor used on the quest sheet (a child "InterfaceTarget" of player 1's MainGUI).
public class InterfaceTarget : MonoBehaviour
{
	public Transform tr;

	void Awake()
	{
		tr = transform;
	}
}
