/*
 * On start, loads the Town scene when a non-empty PlayerName is saved in PlayerPrefs, otherwise
 * the Menu scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StartScene : MonoBehaviour
{
	// Use this for initialization
	void Start ()
    {

        if (!string.IsNullOrEmpty(PlayerPrefs.GetString("PlayerName")))
        {
            SceneManager.LoadScene("Town");
        }
        else
        {
            SceneManager.LoadScene("Menu");
        }
	}
}
