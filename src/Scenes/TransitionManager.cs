/*
 * Fades a full-screen CanvasGroup and loads scenes asynchronously. On Start the overlay is made
 * opaque and faded away. TransitionToScene fades it back to opaque, unless told not to, and then
 * loads. A flag allows only one load at a time and is cleared when loading completes.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using Utils;

namespace Scenes
{
    public class TransitionManager : Singleton<TransitionManager>
    {
        [SerializeField] private CanvasGroup fadeGroup;
        [SerializeField] private float fadeDuration = 1f;

        private bool sceneLoading;

        private void Start()
        {
            if (fadeGroup != null)
            {
                fadeGroup.alpha = 1f;
                fadeGroup.blocksRaycasts = true;
                StartCoroutine(Fade(true));
            }
        }
        
        public void TransitionToScene(string sceneName, bool fadeOut = true)
        {
            if (IsDisabled())
            {
                return;
            }
            
            // A request made while a load is running is logged and dropped, not queued.
            if (sceneLoading)
            {
                Debug.Log("Trying to load scene: " + sceneName);
                return;
            }
            
            sceneLoading = true;
            // With fadeOut false, the screen is not covered before loading.
            StartCoroutine(fadeOut
                ? FadeOutAndLoad(sceneName)
                : LoadSceneAsync(sceneName));
        }

        private IEnumerator FadeOutAndLoad(string sceneName)
        {
            yield return Fade(false);
            yield return LoadSceneAsync(sceneName);
        }

        private IEnumerator LoadSceneAsync(string sceneName)
        {
            if (IsDisabled())
            {
                yield break;
            }

            var asyncLoad = SceneManager.LoadSceneAsync(sceneName);
            // Unity holds the load at progress 0.9 while activation is off, and the loop below
            // turns activation on as soon as that point is reached.
            asyncLoad.allowSceneActivation = false;

            // isDone becomes true only after activation, so the flag is cleared once the new scene
            // is active.
            while (!asyncLoad.isDone)
            {
                if (asyncLoad.progress >= 0.9f)
                {
                    asyncLoad.allowSceneActivation = true;
                }

                yield return null;
            }

            sceneLoading = false;
        }

        private IEnumerator Fade(bool fadeOut)
        {
            if (IsDisabled())
            {
                yield break;
            }
            
            if (!fadeGroup)
            {
                yield break;
            }

            fadeGroup.gameObject.SetActive(true);
            // Fade(true) clears the overlay to alpha 0 and lets clicks through, while Fade(false)
            // makes it opaque and blocks clicks.
            var targetAlpha = fadeOut ? 0f : 1f;
            var startAlpha = fadeGroup.alpha;
            var timer = 0f;

            while (timer < fadeDuration)
            {
                // Time.deltaTime follows Time.timeScale, so the fade slows down when time is
                // scaled down.
                timer += Time.deltaTime;
                // Example: with fadeDuration 1 and 0.25 s frames, a fade from 1 to 0 steps through
                // 0.75, 0.5, 0.25 and 0.
                fadeGroup.alpha = Mathf.Lerp(startAlpha, targetAlpha, timer / fadeDuration);
                yield return null;
            }

            // Sets the exact target value. With fadeDuration 0 or less the loop is skipped and
            // alpha jumps straight there.
            fadeGroup.alpha = targetAlpha;
            fadeGroup.blocksRaycasts = !fadeOut;
        }

        private bool IsDisabled()
        {
            // !this uses Unity's null check, which is true once the component has been destroyed.
            return !this || !gameObject.activeInHierarchy;
        }
    }
}
