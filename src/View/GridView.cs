/*
 * Renders one grid cell of the map and routes clicks on it. Refresh reads the cell's data to show
 * or hide the mushroom barrier. It then activates the GridCellView matching the owning player and
 * updates that view's troop count. Battle hides the player views, shows the battle object, and
 * after BattleDelay seconds calls Refresh to restore the normal display. Stat changes are
 * forwarded to GridTextView, and clicks are sent to both MoveManager and SpawnManager with the
 * cell's grid position.
 */
using System.Collections;
using System.Collections.Generic;
using Actions;
using Map.Locations.Grid;
using Utils;
using GameLoop;
using Map.Locations.Data;
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using UnityEngine.EventSystems;
using Random = System.Random;

namespace View
{
    public class GridView : MonoBehaviour, IPointerClickHandler
    {
        [SerializeField] private List<GridCellView> gridCellViews;
        [SerializeField] private GridCell gridCell;
        [SerializeField] private Sprite highlightSprite;
        [SerializeField] private SpriteRenderer spriteRenderer;
        
        [SerializeField] private float BattleDelay;
        [SerializeField] private GameObject BattleObject;
        
        [SerializeField] private GameObject MushroomObject;

        [SerializeField] private GridTextView gridTextView;

        private MoveManager moveManager;
        private SpawnManager spawnManager;
        private GridManager gridManager;
        
        private bool highlighted;
        
        /// <summary>
        /// This is null when the cell has no owner, which is why Refresh uses a null-conditional
        /// call on it.
        /// </summary>
        public GridCellView CurrentView { get; private set; }
        
        private void Start()
        {
            spawnManager = Singleton<SpawnManager>.Instance;
            moveManager = Singleton<MoveManager>.Instance;
            gridManager = Singleton<GridManager>.Instance;
        }

        /// <summary>
        /// EnableView must run before the count update, because it chooses the CurrentView that
        /// receives the data.
        /// </summary>
        public void Refresh()
        {
            BattleObject.SetActive(false);
            EnableBarrier();
            EnableView();
            CurrentView?.Refresh(gridCell.Data);
        }

        /// <summary>
        /// The delayed Refresh re-enables the owner's view and hides BattleObject again.
        /// </summary>
        public void Battle()
        {
            foreach (var view in gridCellViews)
            {
                view.gameObject.SetActive(false);
            }
            
            BattleObject.SetActive(true);
            StartCoroutine(BattleWithDelay());
        }

        public void UpdateStat(StatElem stat)
        {
            gridTextView.ShowStat(stat);
        }

        public void Highlight(bool highlighted)
        {
            this.highlighted = highlighted;
            
            if (highlighted)
                spriteRenderer.sprite = highlightSprite;
            else
                spriteRenderer.sprite = null;
        }

        /// <summary>
        /// Both managers receive every click with the same position, and each decides on its own
        /// whether to act.
        /// </summary>
        public void OnPointerClick(PointerEventData eventData)
        {
            moveManager.PositionClicked(gridCell.gridPos);
            spawnManager.PositionClicked(gridCell.gridPos);
        }

        private void EnableBarrier()
        {
            switch (gridCell.Data.Barrier)
            {
                case BarrierType.None:
                    MushroomObject.SetActive(false);
                    break;
                case BarrierType.Mushroom:
                    MushroomObject.SetActive(true);
                    break;
                // Wood leaves the mushroom object in whatever state it already had, and any value
                // outside the enum throws.
                case BarrierType.Wood:
                    break;
                default:
                    throw new System.ArgumentOutOfRangeException();
            }
        }
        
        private void EnableView()
        {
            foreach (var view in gridCellViews)
            {
                view.gameObject.SetActive(false);
            }

            // PlayerId -1 means no owner. Any other value is used directly as an index, so it must
            // be below gridCellViews.Count.
            if (gridCell.Data.PlayerId == -1)
            {
                CurrentView = null;
                return;
            }
            
            CurrentView = gridCellViews[gridCell.Data.PlayerId];
            CurrentView.gameObject.SetActive(true);
        }

        private IEnumerator BattleWithDelay()
        {
            yield return new WaitForSeconds(BattleDelay);
            
            Refresh();
        }
    }
}
