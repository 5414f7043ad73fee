using UnityEngine;

// The part of a player's MainGUI that takes no clicks (equipped item slots, status effect and trait lists): it knows
// whose GUI it is.
public class NonClickableGUI : MonoBehaviour
{
	public Agent agent;
}
