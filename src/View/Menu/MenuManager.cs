/*
 * Pauses by setting Time.timeScale to 0 and showing the pause menu, resumes by undoing both, and
 * restarts or quits the game.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

namespace View.Menu
{
	public class MenuManager : MonoBehaviour
	{
		public GameObject pauseMenu;

		private bool isPaused;

		public void SwitchPause()
		{
			if (isPaused)
			{
				Resume();
			}
			else
			{
				Pause();
			}
		}
		
		public void Pause()
		{
			isPaused = true;
			Time.timeScale = 0f;
			pauseMenu.SetActive(true);
		}

		public void Resume()
		{
			isPaused = false;
			Time.timeScale = 1f;
			pauseMenu.SetActive(false);
		}

		public void Restart()
		{
			// Brings timeScale back to 1 first, because a scene load does not reset it.
			Resume();
			SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
		}

		public void QuitGame()
		{
			Application.Quit();
		}
	}
}
