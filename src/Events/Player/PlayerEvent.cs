/*
 * Event payload that names the player it concerns by id.
 */
namespace Events.Player
{
    public class PlayerEvent
    {
        public int PlayerId;

        public PlayerEvent(int playerId)
        {
            PlayerId = playerId;
        }
    }
}
