/*
 * The menu buttons choose hot-seat or versus-bot mode by setting GameManager.isBotMatch, then hide
 * the menu and show the tutorial. They do not start the turn loop.
 */
using Audio;
using UnityEngine;
using Utils;

namespace GameLoop
{
    public class MainMenu : Singleton<MainMenu>
    {
        public GameObject menu;
        [SerializeField] private GameObject Tutorial;
        [SerializeField] private AudioManager audioManager;

        private GameManager gameManager;

        private void Start()
        {
            gameManager = Singleton<GameManager>.Instance;
        }

        public void HotSpot()
        {
            gameManager.isBotMatch = false;
            StartMatch();
        }

        public void VersusBots()
        {
            gameManager.isBotMatch = true;
            StartMatch();
        }

        private void StartMatch()
        {
            menu.SetActive(false);
            Tutorial.SetActive(true);
        }
    }
}
