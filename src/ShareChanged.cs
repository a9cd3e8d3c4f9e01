/*
 * Saves a screenshot as a PNG and, outside the editor, hands it to an Android share intent along
 * with a promotional text. isProcessing keeps a second click from starting another capture while
 * one runs. The file is written under the persistent data path and named by the current time to
 * the second.
 */
using System;
using System.Collections;
using System.IO;
using UnityEngine;

public class ShareChanged : MonoBehaviour
{
    private bool isProcessing;

    public void Clicked()
    {
        if (!isProcessing)
        {
            StartCoroutine(ShareScreenshot());
        }
    }

    public IEnumerator ShareScreenshot()
    {
        isProcessing = true;

        Debug.Log("shareCall");

        // Pixels can only be read once the frame has finished rendering.
        yield return new WaitForEndOfFrame();

        Texture2D screenTexture = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, true);
        screenTexture.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0);
        screenTexture.Apply();

        byte[] dataToSave = screenTexture.EncodeToPNG();
        // The texture is only needed to produce the PNG bytes, so it is destroyed right away.
        Destroy(screenTexture);
        string destination = Path.Combine(Application.persistentDataPath,
            DateTime.Now.ToString("yyyy-MM-dd-HHmmss") + ".png");
        string shareBody = "Download the most amazing game Bottle Flip. Below is the link. Thank you for supporting us \n https://download.example/bottleflip \n #BottleFlip #FlipIt #FliptheBottle";

        //create file
        try
        {
            File.WriteAllBytes(destination, dataToSave);
        }
        catch
        {
            // A failed write must not block later clicks.
            isProcessing = false;
            throw;
        }

        if (!Application.isEditor)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            // Each intent setter is called with Call<AndroidJavaObject> because it returns the
            // intent.
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), shareBody);
            AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");
            AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + destination);
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);
            // This second setType replaces text/plain, so the intent goes out as an image share
            // with the text as an extra.
            intentObject.Call<AndroidJavaObject>("setType", "image/png");
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
        // The guard is cleared only after the share activity has been started.
        isProcessing = false;
    }
}
