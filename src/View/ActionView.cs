/*
 * Drives the action scroll panel. Init clears the previous content and fires the open animation
 * trigger. After Delay seconds, a coroutine fills in the title, the description and one
 * ActionVariantView per action element. When a variant is chosen, the panel is cleared again and
 * the choice is passed to the shared ActionManager. The variants list is reused across calls and
 * resized through PoolUtils.
 */
using System.Collections;
using System.Collections.Generic;
using Actions;
using Character;
using GameLoop;
using TMPro;
using UnityEngine;
using Utils;

namespace View
{
    public class ActionView : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI title;
        [SerializeField] private TextMeshProUGUI description;

        [SerializeField] private ActionVariantView variantPrefab;
        [SerializeField] private List<ActionVariantView> variants;
        [SerializeField] private Transform variantParent;
        
        [SerializeField] private float Delay;
        [SerializeField] private Animator animator;
        private static readonly int OpenValue = Animator.StringToHash("OpenScroll");

        private ActionManager actionManager;
        
        private CharacterStats characterStats;

        private void Start()
        {
            actionManager = Singleton<ActionManager>.Instance;
        }

        public void Init(ActionBase action, CharacterStats stats)
        {
            Clear();
            OpenActions();
            // Content is filled only after Delay, so the open animation plays over an empty panel.
            StartCoroutine(ShowAfterDelay(action, stats));
        }

        private IEnumerator ShowAfterDelay(ActionBase action, CharacterStats stats)
        {
            yield return new WaitForSeconds(Delay);
            characterStats = stats;
            
            title.text = action.Title;
            description.text = action.Description;
            
            // The loop below indexes variants up to action.Elems.Count, so it needs at least that
            // many entries after EnsureSize.
            PoolUtils.EnsureSize(variants, action.Elems.Count, variantPrefab, variantParent);
            for (int i = 0; i < action.Elems.Count; i++)
            {
                variants[i].Init(action.Elems[i], this, stats);
            }
        }

        private void Clear()
        {
            characterStats = null;
            title.text = "";
            description.text = "";
            
            // A size of zero is passed here to empty the variant rows.
            PoolUtils.EnsureSize(variants, 0, variantPrefab, variantParent);
        }

        public void OnChooseVariant(ActionElem actionElem, CharacterStats stats)
        {
            // Clear runs before the manager is called, so the title, description and variants are
            // reset whatever the manager then does.
            Clear();
            
            actionManager.OnChooseVariant(actionElem, stats);
        }

        public void OpenActions()
        {
            animator.SetTrigger(OpenValue);
        }
    }
}
