// Stand-in for Rewired's user data store: the players' saved control settings. Nothing is saved, so loading keeps the
// settings as they are.
namespace Rewired
{
	public class UserDataStore
	{
		public void Load()
		{
		}
	}
}
