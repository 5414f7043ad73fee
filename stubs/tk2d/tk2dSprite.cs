// Stand-in for tk2dSprite (2D Toolkit): a sprite drawn through the object's MeshRenderer. Nothing is drawn; it holds
// the sprite shown (by id in its collection), its tint and scale.
using UnityEngine;

[RequireComponent(typeof(MeshRenderer))]
public class tk2dSprite : MonoBehaviour
{
	public tk2dSpriteCollectionData Collection = tk2dSpriteCollectionData.shared;
	public int spriteId;
	public Color color = Color.white;
	public Vector3 scale = Vector3.one;

	public tk2dSpriteDefinition CurrentSprite { get { return Collection.spriteDefinitions[spriteId]; } }

	public int GetSpriteIdByName(string name)
	{
		return Collection.GetSpriteIdByName(name);
	}

	public void SetSprite(int newSpriteId)
	{
		if (newSpriteId >= 0 && newSpriteId < Collection.spriteDefinitions.Count)
			spriteId = newSpriteId;
	}

	public bool SetSprite(string spriteName)
	{
		SetSprite(GetSpriteIdByName(spriteName));
		return true;
	}

	// The current sprite's bounds in local space, scaled.
	public Bounds GetBounds()
	{
		Vector3[] b = CurrentSprite.boundsData;
		return new Bounds(new Vector3(b[0].x * scale.x, b[0].y * scale.y, b[0].z * scale.z), new Vector3(Mathf.Abs(b[1].x * scale.x), Mathf.Abs(b[1].y * scale.y), Mathf.Abs(b[1].z * scale.z)));
	}
}
