/*
 * Menu button handlers: PlayGame loads build index 1 and QuitGame exits.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class mainmenu : MonoBehaviour
{
	public void PlayGame()
	{
		SceneManager.LoadScene(1);
	}
	public void QuitGame()
	{
		 Application.Quit();
	}
}
