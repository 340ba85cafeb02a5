/*
 * Switches the field between its usual and winter looks. Each switch toggles the two background
 * objects, tells the move animations which mode is on, and sets or clears winter on every grid
 * cell's highlight. Start caches both singletons, so no switch may run before it.
 */
using Map.Locations.Grid.Locations.Grid;
using UnityEngine;
using Utils;
using View;

namespace Backgrounds
{
    public class FieldManager : MonoBehaviour
    {
        [SerializeField] private GameObject usual;
        [SerializeField] private GameObject winter;

        /// <summary>
        /// 0 means usual and 1 means winter; Next reads this value to flip between them.
        /// </summary>
        [SerializeField] private int current;

        private GridManager gridManager;
        private MoveAnimationManager moveAnimationManager;

        private void Start()
        {
            gridManager = GridManager.Instance;
            moveAnimationManager = MoveAnimationManager.Instance;
        }

        public void Winter()
        {
            current = 1;
            usual.SetActive(false);
            winter.SetActive(true);
            moveAnimationManager.SetWinter(true);
            
            // Highlight only stores the flag here; sprites change on the next highlight or hover.
            var cells = gridManager.GetGridCells();
            foreach (var cell in cells)
            {
                cell.Highlight.Winter();
            }
            
        }

        public void Usual()
        {
            current = 0;
            usual.SetActive(true);
            winter.SetActive(false);
            moveAnimationManager.SetWinter(false);
            
            var cells = gridManager.GetGridCells();
            foreach (var cell in cells)
            {
                cell.Highlight.DisableWinter();
            }
        }

        public void Next()
        {
            if (current == 0)
            {
                Winter();
            }
            else
            {
                Usual();
            }
        }
    }
}
