/*
 * Creates a native Android sound pool object on Start and initialises it with the current Unity
 * activity. It is kept in the static activity field for other code.
 */
using UnityEngine;

public class SoundPoolInit : MonoBehaviour
{
    private AndroidJavaObject testobj;
    private AndroidJavaObject playerActivityContext;
    public static AndroidJavaObject activity;

    // Use this for initialization
    void Start()
    {
        AndroidJavaClass playerClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
        playerActivityContext = playerClass.GetStatic<AndroidJavaObject>("currentActivity");
        activity = new AndroidJavaObject("com.garvavex.soundpool.SoundPoool");
        activity.Call("initSound", playerActivityContext);
    }
}
