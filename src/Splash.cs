/*
 * Waits waitForSecond seconds after Start and then loads the scene named Loading; when the value
 * is 0, it loads almost at once.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class Splash : MonoBehaviour
{
    public float waitForSecond = 0;

    void Start()
    {
        StartCoroutine("LoadScene", "Loading");
    }

    IEnumerator LoadScene(string sceneName)
    {
        yield return new WaitForSeconds(waitForSecond);

        SceneManager.LoadScene(sceneName);
    }
}
