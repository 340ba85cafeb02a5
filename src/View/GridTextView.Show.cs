using UnityEngine;

namespace View
{
    public partial class GridTextView
    {
        private Vector3 startPosition;

        private void Awake()
        {
            startPosition = text.transform.localPosition;
        }

        /// <summary>
        /// Fades the text in over appearDuration and raises it moveDistance while it shows
        /// (appearDuration + stayDuration), then Disappear fades it. A new Show cancels the one
        /// still running.
        /// </summary>
        private void Show(string value)
        {
            leanTweenIdKeeper.Cancel();
            text.text = value;
            text.transform.localPosition = startPosition;
            text.gameObject.SetActive(true);
            SetAlpha(0f);

            var go = text.gameObject;
            var shown = appearDuration + stayDuration;
            leanTweenIdKeeper.Add(LeanTween.value(go, 0f, 1f, appearDuration)
                .setEase(appearEase)
                .setOnUpdate(SetAlpha));
            leanTweenIdKeeper.Add(LeanTween.moveLocalY(go, startPosition.y + moveDistance, shown)
                .setEase(moveEase));
            leanTweenIdKeeper.Add(LeanTween.delayedCall(go, shown, Disappear));
        }
    }
}
