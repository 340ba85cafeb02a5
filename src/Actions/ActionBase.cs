/*
 * Asset type, created from the editor's create menu, that holds an action's title, description,
 * list of elements and linked card.
 */
using System;
using System.Collections.Generic;
using Actions.Cards;
using Character;
using UnityEngine;

namespace Actions
{
    [CreateAssetMenu(menuName = "Actions/Action")]
    public class ActionBase : ScriptableObject
    {
        public string Title;
        public string Description;
        public List<ActionElem> Elems;
        public ActionCard actionCard;
    }
}
