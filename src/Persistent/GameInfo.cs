/*
 * Asset holding the game id that SaveManager uses as the prefix of save file names.
 */
using UnityEngine;

namespace Persistent
{
    [CreateAssetMenu(fileName = "GameInfo", menuName = "Game/GameInfo")]
    public class GameInfo : ScriptableObject
    {
        public string GameId;
    }
}
