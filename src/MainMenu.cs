/*
 * Starts the camera swipe transition and, three seconds later, loads the Town scene.
 */
using UnityEngine;

using System.Collections;
using System.Collections.Generic;

using UnityEngine.SceneManagement;

using BeautifulTransitions._Demo.Transitions.Scripts;

public class MainMenu : MonoBehaviour
{

    public ScreenCameraController transitionScript;

    public void LoadGame()
    {
        // The coroutine is started by name, so renaming WaitForSecond stops the scene from
        // loading.
        StartCoroutine("WaitForSecond");
        transitionScript.StartSwipe();
    }

    IEnumerator WaitForSecond()
    {
        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene("Town");
    }

}
