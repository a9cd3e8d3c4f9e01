/*
 * Controls the main menu scene: switching panels and dialogs, playing tap sounds, opening links
 * and starting gameplay loading. Other code reaches it through a lazily found static Instance.
 * Awake seeds default progress on first play. Ad and purchase calls are skipped when no
 * AddsManager instance exists.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MainUIController : MonoBehaviour
{

	protected static MainUIController instance = null;
	public GameObject levelsSelection, store, mainMenu, gunSelection, guns3D,FreeCashDialoge,videoNotAvailble,loading;
	public Text totalCash;
	public AudioClip tapSound;
	public AudioSource source;
	public GameObject quitDialog;
    public CanvasGroup mainCanvas;
    public Text canvasMessage;
    public GameObject rateUsDialog;
    public GameObject moreGamesDialog;

	/// <summary>
	/// Looks the object up in the scene on first access and caches it. It stays null if none
	/// exists.
	/// </summary>
	public static MainUIController Instance
	{
		get
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(MainUIController)) as MainUIController;
				return instance;
			}
			return instance;
		}
	}
	// Use this for initialization
	void Awake()
	{
		
		source.clip = tapSound;
		// Resets the time scale to 1 on entering the menu.
		Time.timeScale = 1;
		// Any value other than no counts as a first play. The defaults are: gun 1 and secondary 0
		// unlocked and selected, level 0 unlocked and current, and 5000 cash. The flag is written
		// last, so this block runs once.
		if (PrefsManager.getFirstTimePlay() != PrefsManager.no)
		{
			PrefsManager.setGunStatus(1, PrefsManager.unLocked);
			PrefsManager.setSecondaryStatus(0, PrefsManager.unLocked);
			PrefsManager.setCurrentLevelStatus(0, PrefsManager.unLocked);
			PrefsManager.setCurrentLevel(0);
			PrefsManager.setSelectedGun(1);
			PrefsManager.setSelectedSecondary(0);
			PrefsManager.setTotalCash(5000);
			PrefsManager.setFirstTimePlay(PrefsManager.no);
			
			
		}
		
	}

	void OnEnable()
	{

		mainMenu.SetActive(true);

	}
    public void OnGetReward()
    {
        FreeCashDialoge.SetActive(false);
       
    }

    /// <summary>
    /// Shows the loading panel, which starts loading the gameplay scene, and notifies the ad
    /// manager when it exists.
    /// </summary>
    public void LoadingOn()
	{
		loading.SetActive(true);
		loading.GetComponent<Loading>().LoadLevel("Gameplay",0.8f);
		if (AddsManager.Instance)
			AddsManager.Instance.LoadingGame();
	}
	/// <summary>
	/// Saves the chosen index for LevelsController to read after loading.
	/// </summary>
	public void OnClickPlay(int levelNumber)
	{

		mainMenu.SetActive(false);
		PrefsManager.setCurrentLevel(levelNumber);
		source.Play();
		LoadingOn();
	}


	public void OnClickStore()
	{

		store.SetActive(true);
		source.Play();
	}
	public void OnClickStoreBack()
	{

		store.SetActive(false);
		source.Play();
	}
	public void OnClickBundle(string sku)
	{
		if (AddsManager.Instance)
			AddsManager.Instance.InappPurchase(sku);
		store.SetActive(false);
		source.Play();

	}


	public void OnClickGunSelectionPlay()
	{
		// Falls back to secondary 0, which is unlocked on first play, when the selected secondary
		// is locked.
		if (PrefsManager.getSecondaryStatus(PrefsManager.getSelectedSecondary()) != PrefsManager.unLocked)
		{
			PrefsManager.setSelectedSecondary(0);
		}
		gunSelection.SetActive(false);
		levelsSelection.SetActive(true);
		guns3D.SetActive(false);
		source.Play();
        canvasMessage.text = "LEVEL SELECTION";
    }
	public void OnClickGunSelectionBack()
	{
		gunSelection.SetActive(false);
		mainMenu.SetActive(true);
		guns3D.SetActive(false);
		source.Play();

	}

	public void OnClickBack()
	{
		mainMenu.SetActive(true);
		levelsSelection.SetActive(false);
        source.Play();
        canvasMessage.text = "GUN SELECTION";
	}

	public void FreeCash()
	{
		source.Play();
		FreeCashDialoge.SetActive(true);
	}
	public void FreeCashNo()
	{
           FreeCashDialoge.SetActive (false);
			source.Play ();
	}
	public void FreeCashYes()
	{
		source.Play ();
       
		// Passes the tag "cash" and the amount 250 to the ad manager's rewarded ad call.
		if (AddsManager.Instance)
			AddsManager.Instance.ShowRewardedAd("cash",250);
        
	}
	public void Ok()
	{
		videoNotAvailble.SetActive(false);
	}
	  /// <summary>
	  /// Replaces the free cash dialog with the unavailable notice.
	  /// </summary>
	  public   void VideoNotAvailable()
     {
		FreeCashDialoge.SetActive(false);
        videoNotAvailble.SetActive(true);
     }
	public void OnClickExit()
	{
		quitDialog.SetActive(true);
        // Blocks the main canvas behind the quit dialog until OnClickNo re-enables it.
        mainCanvas.interactable = false;
		source.Play();
		if (AddsManager.Instance)
			AddsManager.Instance.ChartBoostPriority();

	}
	public void OnClickYes()
	{
		Application.Quit();
		source.Play();

	}
	public void OnClickNo()
	{
		quitDialog.SetActive(false);
        mainCanvas.interactable = true;
		source.Play();

	}

    public void OnClickRateUs()
    {
        rateUsDialog.SetActive(true);
        source.Play();
    }

    public void OnClickMoreGames()
    {
        moreGamesDialog.SetActive(true);
        source.Play();
    }

    /// <summary>
    /// Generic close handler for any dialog that is passed in.
    /// </summary>
    public void objectDeactive(GameObject dialog)
    {
        if (AddsManager.Instance)
            AddsManager.Instance.ChartBoostPriority();
        dialog.SetActive(false);
    }

    public void OnRateUs()
    {
        source.Play();
        // Builds the store listing link from the application identifier.
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
    }
    public void OnMoreGames()
    {
        source.Play();
        Application.OpenURL("https://play.google.com/store/apps/developer?id=Example+Studio");
        moreGamesDialog.SetActive(false);

    }
    public void OnClickPrivacyPolicy()
    {
        source.Play();
        Application.OpenURL("https://www.facebook.com/notes/example-studio/privacy-policy/000000000000000/");
    }

}
