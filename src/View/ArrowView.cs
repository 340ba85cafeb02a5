/*
 * Plays short bounce cues on two UI arrows. Each Enable call shows one arrow and tweens it
 * distance units up or down over duration. On completion, the arrow snaps back to the position
 * recorded in Start and is hidden. Tween ids are handed to the LeanTweenIdKeeper.
 */
using Animations;
using UnityEngine;

namespace View
{
    public class ArrowView : MonoBehaviour
    {
        [SerializeField] private LeanTweenIdKeeper leanTweenIdKeeper;
        [SerializeField] private float distance = 10f;
        [SerializeField] private float duration = 0.6f;

        [SerializeField] private RectTransform arrowUp;
        [SerializeField] private RectTransform arrowDown;

        private Vector2 upStart;
        private Vector2 downStart;

        /// <summary>
        /// The resting positions cached here are what both Reset methods restore, so Start must run
        /// before any Enable call.
        /// </summary>
        private void Start()
        {
            upStart =  arrowUp.anchoredPosition;
            downStart =  arrowDown.anchoredPosition;
        }

        /// <summary>
        /// Shows the up arrow and raises it distance over duration; ResetArrowUp then puts it
        /// back and hides it.
        /// </summary>
        public void EnableUp()
        {
            arrowUp.gameObject.SetActive(true);
            leanTweenIdKeeper.Add(
                LeanTween.moveLocalY(arrowUp.gameObject, upStart.y + distance, duration)
                    .setOnComplete(ResetArrowUp)
            );
        }

        /// <summary>
        /// Mirrors EnableUp, but moves the down arrow by minus distance and resets it through
        /// ResetArrowDown.
        /// </summary>
        public void EnableDown()
        {
            arrowDown.gameObject.SetActive(true);
            leanTweenIdKeeper.Add(
                LeanTween.moveLocalY(arrowDown.gameObject, downStart.y - distance, duration)
                    .setOnComplete(ResetArrowDown)
            );
        }

        /// <summary>
        /// The object parameter matches LeanTween's setOnComplete overload that passes an argument;
        /// its value is not used.
        /// </summary>
        private void ResetArrowUp(object arg)
        {
            arrowUp.anchoredPosition = upStart;
            arrowUp.gameObject.SetActive(false);
        }

        private void ResetArrowDown(object arg)
        {
            arrowDown.anchoredPosition = downStart;
            arrowDown.gameObject.SetActive(false);
        }
    }
}
