/*
 * At start, walks every action in ActionDatabase grouped by type and logs how many there are of
 * each type. For every StatElem it adds the Count to a per-StatType total: positive counts go into
 * stats, and zero or negative ones into statsDecrease. It also logs the title of each ActionElem
 * with a positive SPAWN_RATE. Both totals are printed at the end.
 */
using System;
using System.Collections.Generic;
using Actions;
using Actions.Cards;
using UnityEngine;

namespace GameLoop
{
    public class TestActions : MonoBehaviour
    {
        public ActionDatabase ActionDatabase;
        
        public Dictionary<StatType, int> stats = new Dictionary<StatType, int>();
        
        public Dictionary<StatType, int> statsDecrease = new Dictionary<StatType, int>();

        public void Start()
        {
            foreach (var pair in ActionDatabase.GetAllByType())
            {
                print(pair.Key.ToString() + " " + pair.Value.Count);

                foreach (var elem in pair.Value)
                {
                    foreach (var actionElem in elem.Elems)
                    {
                        foreach (var statElem in actionElem.Elems)
                        {
                            // Zero counts land in statsDecrease, so that dictionary can list a
                            // type with a total of 0.
                            if (statElem.Count > 0)
                            {
                                if (statElem.Type == StatType.SPAWN_RATE)
                                {
                                    print(actionElem.Title);
                                }
                                
                                // A type's first occurrence adds the key and later ones add to it,
                                // so FOOD counts of 2 and 3 give 5.
                                if (stats.ContainsKey(statElem.Type))
                                {
                                    stats[statElem.Type] += statElem.Count;
                                }
                                else
                                {
                                    stats.Add(statElem.Type, statElem.Count);
                                }
                            }
                            else
                            {
                                if (statsDecrease.ContainsKey(statElem.Type))
                                {
                                    statsDecrease[statElem.Type] += statElem.Count;
                                }
                                else
                                {
                                    statsDecrease.Add(statElem.Type, statElem.Count);
                                }
                            }
                        }
                    }
                }
            }
            
            foreach (var pair in stats)
            {
                print($"{pair.Key}: {pair.Value}");
            }

            print("decrease ------");
            foreach (var pair in statsDecrease)
            {
                print($"{pair.Key}: {pair.Value}");
            }
        }
    }
}
