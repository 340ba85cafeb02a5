using System.Collections.Generic;
using Actions;
using Actions.Cards;
using Extensions;
using GameLoop;
using Map.Locations.Data;
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using Utils;

namespace Enemy
{
    /// <summary>
    /// Opponent driven by random choices: it applies a penalty card to the stats of PlayerId and
    /// spawns troops at random start cells.
    /// </summary>
    public class EnemyAI : Singleton<EnemyAI>
    {
        [SerializeField] private ActionDatabase actionDatabase;
        [SerializeField] private List<Vector2Int> startPos;
        private readonly List<ActionCardType> actionCardTypes;
        public int PlayerId = 1;
        
        private Dictionary<ActionCardType, List<ActionBase>> actions;

        private StatsManager statsManager;
        private CharacterManager characterManager;
        private GridManager gridManager;
        private SpawnManager spawnManager;
        private MoveManager moveManager;
        
        private static readonly Vector2Int[] NeighbourOffsets =
        {
            Vector2Int.up,
            Vector2Int.down,
            Vector2Int.left,
            Vector2Int.right,
            new Vector2Int(1, 1),
            new Vector2Int(1, -1),
            new Vector2Int(-1, 1),
            new Vector2Int(-1, -1)
        };
        
        /// <summary>
        /// ChooseAction and Spawn use these cached fields, so they must not run before Start.
        /// </summary>
        private void Start()
        {
            actions = actionDatabase.GetAllByType();

            statsManager = StatsManager.Instance;
            characterManager = CharacterManager.Instance;
            gridManager = GridManager.Instance;
            spawnManager = SpawnManager.Instance;
            moveManager = MoveManager.Instance;
        }

        /// <summary>
        /// The pool is fixed here, so ChooseAction only ever draws LoseMoney or LoseFood.
        /// </summary>
        public EnemyAI()
        {
            List<ActionCardType> l = new List<ActionCardType>();
            l.Add(ActionCardType.LoseMoney);
            l.Add(ActionCardType.LoseFood);
            actionCardTypes = l;
        }

        public void ChooseAction()
        {
            ActionCardType type = actionCardTypes.GetRandom();
            
            // Each type in the pool needs a non-empty list in the database, and each action needs
            // at least one elem. Otherwise these lookups throw.
            List<ActionBase> actionBases = actions[type];
            ActionBase action = actionBases.GetRandom();
            ActionElem actionElem = action.Elems.GetRandom();
            
            statsManager.UpdateStats(actionElem, characterManager.GetStatsByPlayerId(PlayerId));
        }

        private int counter;
        
        /// <summary>
        /// Tries random start cells until one accepts a spawn. Picks are with replacement, so a
        /// cell can be tried twice. After 101 rerolls it returns without spawning anything.
        /// </summary>
        public void Spawn()
        {
            counter = 0;
            Vector2Int pos = startPos.GetRandom();
            var stats = characterManager.GetStatsByPlayerId(PlayerId);
            
            while (!spawnManager.CanSpawn(stats, pos))
            {
                pos = startPos.GetRandom();
                
                counter++;
                if (counter > 100)
                {
                    // Enough
                    return;
                }
            }
            
            spawnManager.SpawnTroops(stats, pos);
        }
    }
}
