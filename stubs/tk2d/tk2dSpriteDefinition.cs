// Stand-in for tk2dSpriteDefinition (2D Toolkit): one sprite of a collection: its name and its bounds in local units
// (boundsData[0] the centre, boundsData[1] the size). The art is missing, so a definition is blank: a name, no size.
using UnityEngine;

public class tk2dSpriteDefinition
{
	public string name;
	public Vector3[] boundsData = new Vector3[] { Vector3.zero, Vector3.zero };
}
