// Stand-in for Rewired's ReInput: the players and controllers, made on demand, with one reset for the host.
using System.Collections.Generic;

namespace Rewired
{
    public static class ReInput
    {
        static readonly PlayerHelper playerHelper = new PlayerHelper();
        static readonly ControllerHelper controllerHelper = new ControllerHelper();

        public static PlayerHelper players { get { return playerHelper; } }
        public static ControllerHelper controllers { get { return controllerHelper; } }

        /// <summary>Host: lets go of every player's buttons and axes and the mouse's axes (the Player objects stay).</summary>
        public static void ResetStandIn()
        {
            playerHelper.Clear();
            controllerHelper.Mouse.Clear();
        }

        public sealed class PlayerHelper
        {
            readonly Dictionary<int, Player> byId = new Dictionary<int, Player>();

            /// <summary>The player with this id; any id is made on first request.</summary>
            public Player GetPlayer(int playerId)
            {
                if (!byId.TryGetValue(playerId, out Player player))
                {
                    player = new Player(playerId);
                    byId[playerId] = player;
                }
                return player;
            }

            internal void Clear()
            {
                foreach (Player player in byId.Values) player.Clear();
            }
        }

        public sealed class ControllerHelper
        {
            readonly Mouse mouse = new Mouse();
            public Mouse Mouse { get { return mouse; } }
        }
    }
}
