// Stand-in for the game's server: matchmaking and the battle; see README.
namespace GameServerStub
{
    public partial class GameServer
    {
        private void AddBattleHandlers()
        {
        }
    }
}
