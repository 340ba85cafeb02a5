using System.Collections.Generic;
using System.Linq;
using Actions.Cards;
using UnityEngine;

namespace Actions
{
    /// <summary>
    /// Asset holding every action, grouped by its card's type on request.
    /// </summary>
    [CreateAssetMenu(menuName = "Actions/Action Database")]
    public class ActionDatabase : ScriptableObject
    {
        [SerializeField] private List<ActionBase> actions;

        private Dictionary<ActionCardType, List<ActionBase>> actionsByType;

        public void Initialize()
        {
            actionsByType = actions.GroupBy(a => a.actionCard.ActionCardType)
                .ToDictionary(g => g.Key, g => g.ToList());
        }

        /// <summary>
        /// Groups on first use, so callers that skip Initialize get the same lists.
        /// </summary>
        public Dictionary<ActionCardType, List<ActionBase>> GetAllByType()
        {
            if (actionsByType == null) Initialize();
            return actionsByType;
        }
    }
}
