// Stand-in for Rewired's user data store: the players' saved control settings. Nothing is saved, so loading keeps the
// settings as they are; it counts the loads.
namespace Rewired
{
	public class UserDataStore
	{
		public int loads { get; private set; }

		public void Load()
		{
			loads++;
		}
	}
}
