using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Loading screen: loads a scene after a short delay.
/// </summary>
public class Loading : MonoBehaviour
{
    public void LoadLevel(string sceneName, float delay)
    {
        StartCoroutine(LoadAfter(sceneName, delay));
    }

    IEnumerator LoadAfter(string sceneName, float delay)
    {
        yield return new WaitForSeconds(delay);
        SceneManager.LoadSceneAsync(sceneName);
    }
}
