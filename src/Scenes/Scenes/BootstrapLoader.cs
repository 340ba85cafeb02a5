/*
 * Entry point that clears LeanTween state on Awake, then opens the start scene without fading out
 * first.
 */
using Scenes;
using UnityEngine;
using Utils;

namespace Scenes.Scenes
{
    public class BootstrapLoader : MonoBehaviour
    {
        [SerializeField, NaughtyAttributes.Scene] private string startScene;

        private void Awake()
        {
            LeanTween.reset();
        }

        private void Start()
        {
            Singleton<TransitionManager>.Instance.TransitionToScene(startScene, false);
        }
    }
}
