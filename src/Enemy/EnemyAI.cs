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
        private GameManager gameManager;
        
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
        /// ChooseAction, Spawn and Move use these cached fields, so they must not run before Start.
        /// </summary>
        private void Start()
        {
            actions = actionDatabase.GetAllByType();

            statsManager = StatsManager.Instance;
            characterManager = CharacterManager.Instance;
            gridManager = GridManager.Instance;
            spawnManager = SpawnManager.Instance;
            moveManager = MoveManager.Instance;
            gameManager = GameManager.Instance;
        }

        /// <summary>
        /// The pool is fixed here, so ChooseAction only ever draws LoseMoney or LoseFood.
        /// </summary>
        public EnemyAI()
        {
            actionCardTypes = new List<ActionCardType>();
            actionCardTypes.Add(ActionCardType.LoseMoney);
            actionCardTypes.Add(ActionCardType.LoseFood);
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
        /// cell can be tried twice. After 101 rerolls the stage goes on with no spawn.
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
                    gameManager.NextStage();
                    return;
                }
            }
            
            spawnManager.SpawnTroops(stats, pos);
        }

        /// <summary>
        /// Moves one stack one step along the shortest path toward the nearest enemy stack;
        /// CanMove and Move go on to the next stage. With no step the stage goes on at once.
        /// </summary>
        public void Move()
        {
            var stats = characterManager.GetStatsByPlayerId(PlayerId);
            if (FindStep(out var from, out var to) && moveManager.CanMove(from, to, stats))
            {
                moveManager.Move(from, to, stats);
                return;
            }

            gameManager.NextStage();
        }

        /// <summary>
        /// Searches from every own stack at once, through cells HasPath lets the bot enter, to a
        /// cell beside an enemy stack (whose own cell can't be entered), and gives the first step
        /// of that path: none when there is no path or the nearest stack already stands beside one.
        /// </summary>
        private bool FindStep(out Vector2Int from, out Vector2Int to)
        {
            var heap = new MinHeap();
            var cost = new Dictionary<Vector2Int, int>();
            var previous = new Dictionary<Vector2Int, Vector2Int>();
            foreach (var cell in gridManager.GetGridCells())
            {
                if (cell.Data.PlayerId != PlayerId) continue;
                cost[cell.gridPos] = 0;
                heap.Enqueue(cell.gridPos, 0);
            }

            from = to = default;
            while (heap.Count > 0)
            {
                to = heap.Dequeue();
                foreach (var offset in NeighbourOffsets)
                {
                    var next = to + offset;
                    var owner = gridManager.GetLocation(next)?.PlayerId ?? -1;
                    if (owner != -1 && owner != PlayerId)
                    {
                        if (cost[to] == 0) return false;
                        while (cost[previous[to]] > 0) to = previous[to];
                        from = previous[to];
                        return true;
                    }

                    if (cost.ContainsKey(next) || !gridManager.HasPath(next, PlayerId)) continue;
                    cost[next] = cost[to] + 1;
                    previous[next] = to;
                    heap.Enqueue(next, cost[next]);
                }
            }

            return false;
        }
    }
}
