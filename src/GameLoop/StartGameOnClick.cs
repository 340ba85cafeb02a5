/*
 * On a click, hides the disable object, shows the start tooltip, stops the firecrack sound and
 * starts the music through AudioManager.
 */
using Audio;
using UnityEngine;
using UnityEngine.EventSystems;
using View;

namespace GameLoop
{
    public class StartGameOnClick : MonoBehaviour, IPointerClickHandler
    {
        public StartTooltip StartTooltip;
        public GameObject disable;
        public AudioSource firecrack;
        public AudioManager AudioManager;
        public void OnPointerClick(PointerEventData eventData)
        {
            disable.SetActive(false);
            StartTooltip.ShowOnStart();
            firecrack.Stop();
            AudioManager.PlayMusic();
        }
    }
}
