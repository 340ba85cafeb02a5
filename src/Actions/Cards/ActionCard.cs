using UnityEngine;

namespace Actions.Cards
{
    /// <summary>
    /// Asset for one card: its type picks the actions, its sprite shows on the card view.
    /// </summary>
    [CreateAssetMenu(menuName = "Actions/Card")]
    public class ActionCard : ScriptableObject
    {
        public ActionCardType ActionCardType;
        public Sprite Sprite;
    }
}
