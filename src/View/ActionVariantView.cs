/*
 * Builds one clickable variant row for an action. The row's label is the variant title followed by
 * a colored token for each non-zero stat change. A click is sent back to the owning ActionView
 * along with the element and stats that Init stored. Init must therefore run before any click.
 */
using Actions;
using Character;
using GameLoop;
using TMPro;
using UnityEngine;
using Utils;
using View.TextTemplates;

namespace View
{
    public class ActionVariantView : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] private Color increaseColor;
        [SerializeField] private Color decreaseColor;

        private StatTemplateManager statTemplateManager;

        private ActionView actionView;
        private ActionElem actionElem;
        private CharacterStats stats;
        
        private void OnEnable()
        {
             statTemplateManager = Singleton<StatTemplateManager>.Instance;
        }

        public void Clear()
        {
        }

        public void Init(ActionElem actionElem, ActionView view, CharacterStats characterStats)
        {
            this.actionElem = actionElem;
            this.stats = characterStats;
            actionView = view;
            text.text = actionElem.Title;

            foreach (var elem in actionElem.Elems)
            {
                // Zero changes are left out of the label entirely.
                if (elem.Count == 0)
                    continue;

                text.text += " ";

                // Only positive counts get an explicit "+", because negative counts already carry
                // "-" from ToString. For example, Count 3 adds " <color=#hex>+3</color>" and Count
                // -2 adds " <color=#hex>-2</color>".
                if (elem.Count > 0)
                {
                    string hex = ColorUtility.ToHtmlStringRGB(increaseColor);
                    text.text += $"<color=#{hex}>+";
                }
                else
                {
                    string hex = ColorUtility.ToHtmlStringRGB(decreaseColor);
                    text.text += $"<color=#{hex}>";
                }
                    
                text.text += elem.Count.ToString();

                text.text += "</color>";

                text.text += "\\u00A0" + statTemplateManager.GetToken(elem.Type);
           
            }
        }
        
        public void OnClicked()
        {
            // ActionView clears the panel and then hands the choice to ActionManager.
            actionView.OnChooseVariant(actionElem, stats);
        }
    }
}
