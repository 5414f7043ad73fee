using UnityEngine;

// The agent's mind: active while the agent is alive in the level.
public class Brain : MonoBehaviour
{
	public bool active;
}
