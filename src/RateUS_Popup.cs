using UnityEngine;

/// <summary>
/// Asks the player to rate the game by showing its dialog.
/// </summary>
public class RateUS_Popup : MonoBehaviour
{
    public static RateUS_Popup instance;
    public GameObject rateUsDialog;

    void Awake()
    {
        instance = GetComponent<RateUS_Popup>();
    }

    public void CheckRateUS()
    {
        rateUsDialog.SetActive(true);
    }
}
