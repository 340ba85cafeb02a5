/*
 * Controls a card's glow shader through a per-instance copy of the image's material, so changes do
 * not reach other images that share the original. Awake makes the copy and records its starting
 * values. Enable applies the hover colors and speeds, and Disable restores the recorded values.
 * SetPlayable sets the glow colors and strength for a playable card, or only the disabled strength
 * otherwise.
 */
using Animations;
using UnityEngine;
using UnityEngine.UI;

namespace Map.View.Cards.Animations
{
    public sealed class CardGlowController : MonoBehaviour
    {
        const string BaseColorProp = "_Color";
        const string GlowBaseColorProp = "_GlowBaseColor";
        const string GlowAccentColorProp = "_GlowAccentColor";
        const string GlowStrengthProp = "_GlowStrength";
        const string PulseSpeedProp = "_PulseSpeed";
        const string ShimmerSpeedProp = "_ShimmerSpeed";

        /// <summary>
        /// Created in Awake, and every setter writes to it, so no setter may run before Awake.
        /// </summary>
        private Material runtimeMaterial;
        
        [SerializeField] private Image glowImage;

        [SerializeField] private float hoverShimmerSpeed;
        [SerializeField] private float hoverGlowSpeed;
        [SerializeField] private Color hoverBaseColor;
        /// <summary>
        /// hoverBaseColor goes to _Color, while hoverBase goes to _GlowBaseColor.
        /// </summary>
        [SerializeField] private Color hoverBase;
        [SerializeField] private Color hoverAccent;

        [Header("Playable State")]
        [SerializeField] private Color playableBase = new Color(1f, 0.8f, 0f);
        [SerializeField] private Color playableAccent = new Color(1f, 0.4f, 0.2f);
        [SerializeField] private float playableStrength = 1.5f;

        [Header("Disabled State")]
        [SerializeField] private float disabledStrength;

        private Color defaultBaseColor;
        private Color defaultBase;
        private Color defaultAccent;
        private float defaultStrength;
        private float defaultShimmerSpeed;
        private float defaultPulseSpeed;

        /// <summary>
        /// Gives glowImage its own copy of its material and keeps the copy's values as defaults.
        /// </summary>
        private void Awake()
        {
            runtimeMaterial = new Material(glowImage.material);
            glowImage.material = runtimeMaterial;

            defaultBaseColor = runtimeMaterial.GetColor(BaseColorProp);
            defaultBase = runtimeMaterial.GetColor(GlowBaseColorProp);
            defaultAccent = runtimeMaterial.GetColor(GlowAccentColorProp);
            defaultStrength = runtimeMaterial.GetFloat(GlowStrengthProp);
            defaultShimmerSpeed = runtimeMaterial.GetFloat(ShimmerSpeedProp);
            defaultPulseSpeed = runtimeMaterial.GetFloat(PulseSpeedProp);
        }

        public void SetPlayable(bool isPlayable)
        {
            // The playable case sets both glow colors and the strength; the other case only
            // changes strength, so the last colors stay on the material.
            if (isPlayable)
            {
                runtimeMaterial.SetColor(GlowBaseColorProp, playableBase);
                runtimeMaterial.SetColor(GlowAccentColorProp, playableAccent);
                runtimeMaterial.SetFloat(GlowStrengthProp, playableStrength);
            }
            else
            {
                runtimeMaterial.SetFloat(GlowStrengthProp, disabledStrength);
            }
        }
        
        /// <summary>
        /// Touches neither the glow strength nor anything else SetPlayable owns, so it works on top
        /// of whatever SetPlayable set.
        /// </summary>
        public void Enable()
        {
            runtimeMaterial.SetColor(BaseColorProp, hoverBaseColor);
            runtimeMaterial.SetColor(GlowBaseColorProp, hoverBase);
            runtimeMaterial.SetColor(GlowAccentColorProp, hoverAccent);
            runtimeMaterial.SetFloat(ShimmerSpeedProp, hoverShimmerSpeed);
            runtimeMaterial.SetFloat(PulseSpeedProp, hoverGlowSpeed);
        }

        /// <summary>
        /// Restores everything Enable changed but leaves the strength where SetPlayable put it.
        /// E.g. after SetPlayable(true), then Enable, then Disable, the strength stays at
        /// playableStrength, and the glow colors return to their starting values rather than to
        /// playableBase and playableAccent.
        /// </summary>
        public void Disable()
        {
            runtimeMaterial.SetColor(BaseColorProp, defaultBaseColor);
            runtimeMaterial.SetColor(GlowBaseColorProp, defaultBase);
            runtimeMaterial.SetColor(GlowAccentColorProp, defaultAccent);
            runtimeMaterial.SetFloat(ShimmerSpeedProp, defaultShimmerSpeed);
            runtimeMaterial.SetFloat(PulseSpeedProp, defaultPulseSpeed);
        }
    }
}
