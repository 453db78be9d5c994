/*
 * Loads the main scene beside the loading scene, lets it activate once loading reaches 0.9, where
 * Unity's progress stops while activation is held, and then unloads the loading scene.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class MainSceneLoader : MonoBehaviour
{
    AsyncOperation async;

    private void Start()
    {
        StartCoroutine("LoadMainScene");
    }

    IEnumerator LoadMainScene()
    {
        async = SceneManager.LoadSceneAsync("MainScene", LoadSceneMode.Additive);

        async.allowSceneActivation = false;

        while (!async.isDone)
        {
            if (async.progress == 0.9f)
            {
                async.allowSceneActivation = true;
            }
            yield return null;
        }
        SceneManager.UnloadSceneAsync("LoadingScene");
    }
}
