/*
 * Floats stat-change text above a grid cell. ShowStat formats a signed, colored amount with the
 * stat's token and hands the string to Show. Disappear fades the text's alpha from 1 to 0. The
 * timing and easing fields configure these tweens, and tween ids go to the LeanTweenIdKeeper.
 */
using Actions;
using Animations;
using TMPro;
using UnityEngine;
using Utils;
using View.TextTemplates;

namespace View
{
    public partial class GridTextView : MonoBehaviour
    {
        [Header("Animation")]
        [SerializeField] private float appearDuration = 0.2f;
        [SerializeField] private float stayDuration = 0.7f;
        [SerializeField] private float disappearDuration = 0.8f;
        [SerializeField] private float moveDistance = 1.5f;
        
        [Header("Easing")]
        [SerializeField] private LeanTweenType appearEase = LeanTweenType.easeOutQuad;
        [SerializeField] private LeanTweenType moveEase = LeanTweenType.easeOutQuad;
        [SerializeField] private LeanTweenType disappearEase = LeanTweenType.easeInQuad;
        
        [SerializeField] private LeanTweenIdKeeper leanTweenIdKeeper;
        [SerializeField] private TMP_Text text;
        [SerializeField] private Color increaseColor;
        [SerializeField] private Color decreaseColor;

        private StatTemplateManager statTemplateManager;

        private void Start()
        {
            statTemplateManager = Singleton<StatTemplateManager>.Instance;
        }

        public void ShowStat(StatElem stat)
        {
            if (stat.Count == 0) return;
            string result = "";
            result += " ";
            if (stat.Count > 0)
            {
                string hex = ColorUtility.ToHtmlStringRGB(increaseColor);
                result += $"<color=#{hex}>+";
            }
            else
            {
                string hex = ColorUtility.ToHtmlStringRGB(decreaseColor);
                result += $"<color=#{hex}>";
            }

            result += stat.Count.ToString();

            result += "</color>";

            result += "\\u00A0" + statTemplateManager.GetToken(stat.Type);
            
            Show(result);
        }
        
        /// <summary>
        /// Color is a struct, so the copy is edited and then written back; changing text.color.a
        /// directly would not compile.
        /// </summary>
        private void SetAlpha(float alpha)
        {
            var c = text.color;
            c.a = alpha;
            text.color = c;
        }
        
        /// <summary>
        /// The update callback drives SetAlpha with values from 1 down to 0 over disappearDuration,
        /// shaped by disappearEase.
        /// </summary>
        private void Disappear()
        {
            leanTweenIdKeeper.Add(
                LeanTween.value(text.gameObject, 1f, 0f, disappearDuration)
                    .setEase(disappearEase)
                    .setOnUpdate(SetAlpha)
            );
        }
    }
}
