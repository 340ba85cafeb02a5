/*
 * Shows the troops standing on one map cell. Each refresh hides every troop model first. Counts up
 * to the number of prepared models show the model at index count minus one. Larger counts show the
 * single model with an "x" count label.
 */
using System.Collections.Generic;
using Map.Locations.Data;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace View
{
    public class GridCellView : MonoBehaviour
    {
        [SerializeField] private List<TroopView> troopsObjects;
        [SerializeField] private TroopView oneTroop;
        [field: SerializeField] public TroopView CurrentTroop { get; private set; }
        [SerializeField] private TextMeshPro troopCountText;

        private int previousCount;
        
        public void Refresh(LocationData data)
        {
            UpdateCount(data);
        }

        private void UpdateCount(LocationData data)
        {
            foreach (var troop in troopsObjects)
            {
                troop.gameObject.SetActive(false);
            }
            oneTroop.gameObject.SetActive(false);

            // With zero troops, everything stays hidden and CurrentTroop keeps its previous value.
            if (data.TroopsCount == 0)
                return;

            // With three prepared models, a count of 2 picks troopsObjects[1], while a count of 5
            // falls to oneTroop with the label "x5".
            if (data.TroopsCount <= troopsObjects.Count)
                CurrentTroop = troopsObjects[data.TroopsCount - 1];
            else
            {
                CurrentTroop = oneTroop;
                troopCountText.text = "x" + data.TroopsCount;
            }

            CurrentTroop.gameObject.SetActive(true);
        }
    }
}
