using System.Collections.Generic;
using Extensions;
using UnityEngine;

namespace Actions.Cards
{
    /// <summary>
    /// Asset holding the cards that ActionManager draws from.
    /// </summary>
    [CreateAssetMenu(menuName = "Actions/Card Database")]
    public class ActionCardDatabase : ScriptableObject
    {
        [SerializeField] private List<ActionCard> cards;

        /// <summary>
        /// Nothing to prepare: GetRandom draws straight from the list.
        /// </summary>
        public void Initialize()
        {
        }

        /// <summary>
        /// Draws count cards at random. No card comes twice until every card was drawn, then the
        /// bag refills.
        /// </summary>
        public List<ActionCard> GetRandom(int count)
        {
            var bag = new List<ActionCard>();
            var result = new List<ActionCard>();
            for (var i = 0; i < count; i++)
            {
                if (bag.IsEmpty()) bag.AddRange(cards);
                var card = bag.GetRandom();
                bag.Remove(card);
                result.Add(card);
            }

            return result;
        }
    }
}
