using UnityEngine;

// The agent's body sprite part: its arms and the items held in its hands.
public class AgentHitbox : MonoBehaviour
{
	public GameObject arm1;
	public GameObject arm2;
	public Color skinColor = Color.white;
	public tk2dSprite heldItem;
	public tk2dSprite heldItem2;
	public tk2dSprite heldItemWB;
	public Renderer heldItemRenderer;
	public Renderer heldItem2Renderer;
	public Renderer heldItemWBRenderer;
	public Transform heldItemTR;
	public Transform heldItem2TR;
	public int wholeBodyMode;
}
