// Stand-in for tk2dSpriteCollectionData (2D Toolkit): the sprites a tk2dSprite can show, by id. The game's collections
// are missing, so there is one shared collection in which each name asked for gets a blank sprite (id 0 is a blank
// one named ""), so that showing a sprite by name works and remembers the name.
using System.Collections.Generic;

public class tk2dSpriteCollectionData
{
	public static readonly tk2dSpriteCollectionData shared = new tk2dSpriteCollectionData();

	public List<tk2dSpriteDefinition> spriteDefinitions = new List<tk2dSpriteDefinition>();
	Dictionary<string, int> ids = new Dictionary<string, int>();

	tk2dSpriteCollectionData()
	{
		GetSpriteIdByName("");
	}

	public int GetSpriteIdByName(string name)
	{
		int id;
		if (!ids.TryGetValue(name, out id))
		{
			tk2dSpriteDefinition def = new tk2dSpriteDefinition();
			def.name = name;
			id = spriteDefinitions.Count;
			spriteDefinitions.Add(def);
			ids[name] = id;
		}
		return id;
	}
}
