/*
 * Drives the turn loop as a state machine. Each NextStage call runs the step after the stored
 * stage, cycling Start, Action, Spawn, Move, Battle, Merge, End and back to Start with the next
 * player. Some steps chain on by calling NextStage themselves. Others return and wait for another
 * component to call it. In a bot match, player id 1's action, spawn and move steps go to EnemyAI.
 * Cards appear only on every actionOnRound-th turn of each player, and seasons change after a set
 * number of player 0 card screens.
 */
using System.Collections.Generic;
using Backgrounds;
using Enemy;
using Map.Locations.Data;
using Map.Locations.Grid.Locations.Grid;
using TMPro;
using UnityEngine;
using Utils;

namespace GameLoop
{
    public class GameManager : Singleton<GameManager>
    {
        private ActionManager actionManager;
        private MoveManager moveManager;
        private SpawnManager spawnManager;
        private TroopsBattler troopsBattler;
        private TroopsMerger troopsMerger;
        private CharacterManager characterManager;
        private GridManager gridManager;

        [SerializeField] private int roundForSeason;
        [SerializeField] private FieldManager fieldManager;

        public GameObject endScreen;
        public TextMeshProUGUI winMessage;

        /// <summary>
        /// The step last entered, which NextStage switches on to choose the next one.
        /// </summary>
        private GameStage stage;

        public bool isBotMatch;
        private int botId = 1;

        public int actionOnRound;
        /// <summary>
        /// One counter per player id, indexed directly, so ids must be 0 and 1.
        /// </summary>
        private List<int> countDowns;
        public int seasonActionCount;
        /// <summary>
        /// Counts player 0's card screens down to the next season change.
        /// </summary>
        private int seasonCount;

        private EnemyAI enemyAI;

        private int round;

        private void Start()
        {
            actionManager = Singleton<ActionManager>.Instance;
            moveManager = Singleton<MoveManager>.Instance;
            spawnManager = Singleton<SpawnManager>.Instance;
            troopsBattler = Singleton<TroopsBattler>.Instance;
            troopsMerger = Singleton<TroopsMerger>.Instance;
            characterManager = Singleton<CharacterManager>.Instance;
            gridManager = Singleton<GridManager>.Instance;
            enemyAI = Singleton<EnemyAI>.Instance;
            // Both counters start full, so with actionOnRound 1 cards show on every turn.
            countDowns = new List<int>()
            {
                actionOnRound,
                actionOnRound
            };
            seasonCount = seasonActionCount;
            Main();
        }

        public void Main()
        {
            StartStage();
        }

        public void NextStage()
        {
            switch (stage)
            {
                case GameStage.Start:
                    ShowActions();
                    break;
                case GameStage.Action:
                    ShowSpawn();
                    break;
                case GameStage.Spawn:
                    ShowMove();
                    break;
                case GameStage.Move:
                    Battle();
                    break;
                case GameStage.Battle:
                    Merge();
                    break;
                case GameStage.Merge:
                    End();
                    break;
                // End leads into a new round with the next player, so the loop keeps running.
                case GameStage.End:
                    StartStage();
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }

        private bool IsEnemyAIRound()
        {
            return isBotMatch && botId == characterManager.GetCurrentStats().PlayerId;
        }

        public void StartStage()
        {
            round++;
            stage = GameStage.Start;
            characterManager.NextPlayer();
            // The Start stage does no work of its own, and this call moves straight on to
            // ShowActions.
            NextStage();
        }

        public void ShowActions()
        {
            stage = GameStage.Action;
            var stats = characterManager.GetCurrentStats();

            // Example with actionOnRound 3: the counter goes from 3 to 2, then to 1 on the next
            // turn, and both turns skip to spawn. On the third turn it reaches 0, is reset to 3
            // and the cards are shown.
            countDowns[stats.PlayerId]--;
            if (countDowns[stats.PlayerId] > 0)
            {
                NextStage();
                return;
            }

            countDowns[stats.PlayerId] = actionOnRound;

            // The bot chooses an action and the loop moves on at once, with no card screen and no
            // season count.
            if (IsEnemyAIRound())
            {
                enemyAI.ChooseAction();
                NextStage();
                return;
            }

            // On the human path the loop now waits until ActionManager.OnChooseVariant calls
            // NextStage.
            actionManager.ShowActions(stats);

            // Only player 0's card screens count toward a season change.
            if (stats.PlayerId == 0)
            {
                seasonCount--;
                if (seasonCount <= 0)
                {
                    seasonCount = seasonActionCount;
                    fieldManager.Next();
                    // On a season change, barriers are removed from every cell and each cell is
                    // redrawn.
                    foreach (var cell in gridManager.GetGridCells())
                    {
                        cell.Data.Barrier = BarrierType.None;
                        cell.View.Refresh();
                    }
                }
            }
        }

        public void ShowSpawn()
        {
            stage = GameStage.Spawn;


            // Returns without calling NextStage, so the stage stays Spawn until something else
            // calls it.
            if (IsEnemyAIRound())
            {
                enemyAI.Spawn();
                return;
            }

            spawnManager.ShowSpawn(characterManager.GetCurrentStats());
        }

        public void ShowMove()
        {
            stage = GameStage.Move;

            if (IsEnemyAIRound())
            {
                enemyAI.Move();
                return;
            }

            moveManager.ShowMove(characterManager.GetCurrentStats());
        }

        public void Battle()
        {
            stage = GameStage.Battle;
            // Battle and Merge do not call NextStage here, so the next step waits on the battler
            // and the merger.
            troopsBattler.StartBattle();
        }

        public void Merge()
        {
            stage = GameStage.Merge;
            troopsMerger.StartMerge();
        }

        public void End()
        {
            stage = GameStage.End;
            var stats = characterManager.GetCurrentStats();
            // When the current player's Food, Gold and Tree are all zero or less, the end screen
            // shows a win message with that player's one-based number.
            if (stats.Food <= 0 && stats.Gold <= 0 && stats.Tree <= 0)
            {
                winMessage.gameObject.SetActive(true);
                winMessage.text = $"Player {stats.PlayerId + 1} Wins!";
                endScreen.gameObject.SetActive(true);
            }

            // Continues into the next round even after the end screen is shown.
            NextStage();
        }

        /// <summary>
        /// Shows the end screen naming the given player, one-based, as loser, and leaves the stage
        /// unchanged.
        /// </summary>
        public void Lose(int playerId)
        {
            winMessage.gameObject.SetActive(true);
            endScreen.gameObject.SetActive(true);
            winMessage.text = $"Player {playerId + 1} Loses!";
        }
    }
}
