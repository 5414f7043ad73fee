// Stand-in for the SpriteExtensions namespace (a sprite-helper package): SpawnerObject.cs and SpawnerPatrolPoint.cs
// import it but use nothing from it; this empty class keeps the import valid.
namespace SpriteExtensions
{
	static class Namespace
	{
	}
}
