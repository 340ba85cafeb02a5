/*
 * Toggles the pause menu from an Input System action callback.
 */
using UnityEngine;
using UnityEngine.InputSystem;
using View.Menu;

namespace GameLoop
{
    public class KeyboardManager : MonoBehaviour
    {
        [SerializeField] private MenuManager menuManager;
        
        public void SwitchPause(InputAction.CallbackContext context)
        {
            // The callback also fires in the started and canceled phases, so acting only on
            // performed gives one toggle per press.
            if (!context.performed)
            {
                return;
            }
            
            menuManager.SwitchPause();
        }
    }
}
