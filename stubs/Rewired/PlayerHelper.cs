// Stand-in for Rewired's ReInput.players: the players by id (0 = player 1) and the system player.
using System.Collections.Generic;

namespace Rewired
{
	public class PlayerHelper
	{
		Dictionary<int, Player> players = new Dictionary<int, Player>();

		public Player SystemPlayer { get { return GetPlayer(Player.SystemId); } }

		internal void Clear()
		{
			players.Clear();
		}

		public Player GetPlayer(int playerId)
		{
			Player p;
			if (!players.TryGetValue(playerId, out p))
			{
				p = new Player(playerId);
				players[playerId] = p;
			}
			return p;
		}
	}
}
