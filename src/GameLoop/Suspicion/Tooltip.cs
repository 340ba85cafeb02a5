/*
 * A tooltip that first shows startDesc for startTime seconds through a LeanTween delayed call.
 * After that it shows hover text from SuspicionManager at the given anchored position plus offset.
 */
using Animations;
using TMPro;
using UnityEngine;

namespace GameLoop.Suspicion
{
    public class Tooltip : MonoBehaviour
    {
        [SerializeField] private TextMeshProUGUI text;
        [SerializeField] private GameObject root;
        [SerializeField] private LeanTweenIdKeeper leanTweenIdKeeper;
        
        [SerializeField] private float startTime;
        [SerializeField] private string startDesc;

        [SerializeField] private Vector2 offset;
        
        private bool startShowing;

        public string Text;
        

        public void ShowOnStart()
        {
            root.SetActive(true);
            startShowing = true;
            
            text.text = startDesc;

            // Cancels earlier tweens held by the keeper so an older delayed call can't hide the
            // tooltip early.
            leanTweenIdKeeper.Cancel();
            leanTweenIdKeeper.Add(LeanTween.delayedCall(gameObject, startTime, () =>
            {
                root.SetActive(false);
                startShowing = false;
            }));
        }

        /// <summary>
        /// Shows desc at the slot's position plus offset. While the start text shows, a hover is
        /// ignored, so that text keeps its time.
        /// </summary>
        public void Show(string desc, Vector2 position)
        {
            if (startShowing)
            {
                return;
            }

            root.SetActive(true);
            text.text = desc;
            root.GetComponent<RectTransform>().anchoredPosition = position + offset;
        }

        public void Hide()
        {
            root.SetActive(false);
        }
    }
}
