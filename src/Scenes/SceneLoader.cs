/*
 * Loads the map or battle scene by name through TransitionManager, so each load gets the fade and
 * the single-load guard. The Scene attribute shows each name as a scene picker in the inspector.
 */
using NaughtyAttributes;
using UnityEngine;
using Utils;

namespace Scenes
{
    public class SceneLoader : Singleton<SceneLoader>
    {
        [SerializeField, NaughtyAttributes.Scene] private string mapSceneName;
        [SerializeField, NaughtyAttributes.Scene] private string battleSceneName;
        
        private TransitionManager transitionManager;
        
        protected override void Awake()
        {
            base.Awake();
            transitionManager = Singleton<TransitionManager>.Instance;
        }
        
        public void LoadMap()
        {
            transitionManager.TransitionToScene(mapSceneName);
        }

        public void LoadBattle()
        {
            transitionManager.TransitionToScene(battleSceneName);
        }
    }
}
