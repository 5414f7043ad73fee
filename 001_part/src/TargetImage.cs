using UnityEngine;

// A reticle sprite: the aim target's, or the midpoint marker of a throw.
public class TargetImage : MonoBehaviour
{
	public Transform tr;
	public tk2dSprite spr;
	public MeshRenderer meshRenderer;
	public int alphaVal;

	void Awake()
	{
		tr = transform;
		spr = GetComponent<tk2dSprite>();
		if (spr == null)
			spr = gameObject.AddComponent<tk2dSprite>();
		meshRenderer = GetComponent<MeshRenderer>();
	}
}
