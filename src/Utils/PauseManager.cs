/*
 * Polls two input actions every frame. Pause toggles between near-stopped and normal time, and
 * restart reloads the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.InputSystem;

namespace Utils
{
    public class PauseManager : MonoBehaviour
    {
        public bool paused = false;

        public InputAction pauseAction;
        public InputAction restartAction;

        /// <summary>
        /// Actions defined on this component must be enabled before triggered reports anything.
        /// </summary>
        private void OnEnable()
        {
            pauseAction.Enable();
            restartAction.Enable();
        }

        private void OnDisable()
        {
            pauseAction.Disable();
            restartAction.Disable();
        }

        void Update()
        {
            if (pauseAction.triggered)
            {
                paused = !paused;
                // Uses 0.001 rather than zero, so time-based code still advances very slowly while
                // paused.
                Time.timeScale = paused ? 0.001f : 1f;
            }

            if (restartAction.triggered)
            {
                // A full reload resets all in-scene state; time scale is global, so it is reset here.
                Time.timeScale = 1f;
                SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
            }
        }
    }
}
