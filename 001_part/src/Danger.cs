using UnityEngine;

// A zone around a dangerous object (a pit, a ticking bomb) that walkers keep out of. It follows its object and goes
// with it.
public class Danger : MonoBehaviour
{
	GameController gc;

	public PlayfieldObject dangerObject;
	public string dangerSize = string.Empty;
	public Vector2 size;
	public Transform tr;

	void Awake()
	{
		gc = GameController.gameController;
		tr = transform;
	}
//---

	void OnDestroy()
	{
		if (gc != null && gc.spawnerMain != null)
			gc.spawnerMain.dangerList.Remove(this);
	}
//---

	// The point lies in the zone.
	public bool Contains(Vector3 myPos)
	{
		return Mathf.Abs(myPos.x - tr.position.x) <= size.x * 0.5f && Mathf.Abs(myPos.y - tr.position.y) <= size.y * 0.5f;
	}
//---

	void LateUpdate()
	{
		if (dangerObject == null)
		{
			Destroy(gameObject);
			return;
		}
		tr.position = dangerObject.tr.position;

		// A pit's zone is its collider, which may be trimmed after it was made
		if (dangerSize == "HoleSize")
		{
			BoxCollider2D holeCollider = dangerObject.GetComponent<BoxCollider2D>();
			if (holeCollider != null)
				size = holeCollider.size;
		}
	}
}
