// Stand-in for UnityEngine.Sprite: a picture. The art is missing, so a sprite is a blank placeholder with a name.
namespace UnityEngine
{
	public class Sprite : Object
	{
	}
}
