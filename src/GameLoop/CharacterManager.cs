/*
 * Holds both players' stats keyed by PlayerId and tracks whose turn it is. NextPlayer steps a turn
 * index through 0 and 1, lights only that player's highlight row and returns their stats. The turn
 * index is used directly as the dictionary key, so the stats list needs entries with PlayerId 0
 * and 1.
 */
using System.Collections.Generic;
using Character;
using UnityEngine;
using Utils;

namespace GameLoop
{
    public class CharacterManager : Singleton<CharacterManager>
    {
        [SerializeField] private List<CharacterStats> characterStatsList;

        /// <summary>
        /// Row i holds the objects switched on while turn index i is current.
        /// </summary>
        [SerializeField] private List<ObjRow> highlights;

        public Dictionary<int, CharacterStats> StatsDict { get; }

        private GameManager gameManager;

        private readonly List<int> players;
        private int currentPlayer;

        [System.Serializable]
        class ObjRow
        {
            public List<GameObject> objs;
        }


        protected override void Awake()
        {
            base.Awake();
            foreach (var stats in characterStatsList)
            {
                // Add throws on a duplicate PlayerId.
                StatsDict.Add(stats.PlayerId, stats);
            }
        }

        private void Start()
        {
            gameManager = Singleton<GameManager>.Instance;
        }

        public CharacterManager()
        {
            StatsDict = new Dictionary<int, CharacterStats>();
            players = new List<int> { 1, 2 };
            // Starts at -1 so the first NextPlayer call lands on 0.
            currentPlayer = -1;
        }

        public CharacterStats NextPlayer()
        {
            // Example: from 1 the index becomes 2, which equals the two players, and wraps to 0.
            currentPlayer++;
            if (currentPlayer >= players.Count)
                currentPlayer = 0;

            for (var i = 0; i < highlights.Count; i++)
            {
                var enable = i == currentPlayer;
                foreach (var obj in highlights[i].objs)
                {
                    obj.SetActive(enable);
                }
            }

            return GetCurrentStats();
        }

        public CharacterStats GetCurrentStats()
        {
            // Before the first NextPlayer the index is -1, and this lookup throws
            // KeyNotFoundException.
            return StatsDict[currentPlayer];
        }

        public CharacterStats GetStatsByPlayerId(int playerId)
        {
            return StatsDict[playerId];
        }

        public bool IsBotPlayer(int playerId)
        {
            // Only player id 1 can be the bot, and only in a bot match.
            return gameManager.isBotMatch && playerId == 1;
        }
    }
}
