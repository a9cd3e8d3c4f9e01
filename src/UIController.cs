/*
 * Drives the gameplay HUD and dialogs: Update mirrors wave, health and ammo each frame, and the
 * click handlers open and close dialogs or load scenes. Pausing works through Time.timeScale;
 * dialogs schedule timeZero to freeze time after a delay, and their close handlers cancel that
 * call and restore 1. An items list tracks collected items by id, with one instantiated row each.
 * LevelComplete writes completion, best time and stars through PrefsManager, and the next-level
 * handler unlocks and advances the stored level before reloading the Gameplay scene.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using GameAnalyticsSDK;
using System;
public class UIController : MonoBehaviour
{
    public GameObject pauseDialog;
    public GameObject taskDialog;
    public AudioSource source;
    public AudioClip clickSound;
    public GameObject ItemsList;

    public Image playerHealthText;
    public Text ammoText;
    public Text startLevelText;
    public Text hudWaveText;
    public Text hudHeadshotText;
    public Text hudEnemyText;
    public Text hudTimeText;
    public GameObject[] hudLevelStar;
    public Text gameOverMessage;
    public GameObject gameOverDialog;
    public GameObject levelCompleteDialog;
    public Text CashText;
    public Text headshotText;
    public Text usedTimeText;
    public Text taskText;
    public GameObject[] playerLevelStar;
    public GameObject loading;
    public GameObject levelsStartDialog;


    public LevelsController _levelController;
    public FPSPlayer player;
    public PlayerWeapons playerWeapon;
    /// <summary>
    /// Static handle set in Awake to the instance that woke last.
    /// </summary>
    public static UIController instence;
    [HideInInspector]
    public int timeUsedBeforeVideo, bulletUsedBeforeVideo;
    public GameObject headShotEffect;
    public GameObject itemListParent,itemsListPrefab;

    public Slider sensitivitySlider;
    public GameObject btUse;
    public Text warmupTimeCounter;
    public Text SmallCounter;
    public Text adTimeCounter;

    /// <summary>
    /// Counts one more item of this id: an existing row has its count text (child 1) raised;
    /// otherwise a row is instantiated under itemListParent, with child 0 showing the name from
    /// Constants.itemName, indexed by the enum's integer value, and child 1 showing a count of 1.
    /// </summary>
    public void InitialiseItem(Constants.ItemId itemId)
    {
        Debug.Log(itemId + " ItemId");
        // The list is created lazily on the first item.
        if (itemList == null)
        {
            itemList = new List<Constants.itemInfo>();
        }
        Constants.itemInfo tempObject = itemList.Find(i => i.itemId == itemId);
        if (tempObject != null)
        {
            Debug.Log(" tempObject");
            tempObject.itemCount = tempObject.itemCount + 1;
            Debug.Log(tempObject.itemCount + "item count before text log");
            Text countHolder = tempObject.item.transform.GetChild(1).transform.GetComponent<Text>();
            countHolder.text = tempObject.itemCount.ToString();
        }
        else
        {
            GameObject itemObject = Instantiate(itemsListPrefab, itemListParent.transform);
            Debug.Log(" Instantiate itemObject" + itemObject.name);
            Constants.itemInfo temp = new Constants.itemInfo();
            temp.itemCount = 1;
            temp.itemName = Constants.itemName[(int)itemId];
            itemList.Add(temp);
            temp.item = itemObject;
            temp.itemId = itemId;

            itemObject.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text= temp.itemName;
            itemObject.transform.GetChild(1).transform.gameObject.GetComponent<Text>().text = temp.itemCount.ToString();
        }
    }

    /// <summary>
    /// Lowers the count of an id that InitialiseItem has already added and updates its count text;
    /// at 0 or below the row's name text turns green.
    /// </summary>
    public void ItemDestroyed(Constants.ItemId itemId)
    {
        Constants.itemInfo tempObject = itemList.Find(i => i.itemId == itemId);
        Debug.Log("Destroyed after count");
            tempObject.itemCount = tempObject.itemCount - 1;
            tempObject.item.transform.GetChild(1).transform.GetComponent<Text>().text= tempObject.itemCount.ToString();
            if (tempObject.itemCount <= 0)
            {
                tempObject.item.transform.GetChild(0).transform.GetComponent<Text>().color = Color.green;
            }
    }
    void Awake()
    {
        source.clip = clickSound;
        // Time.timeScale is global and persists across scene loads, so this makes the scene always
        // start unfrozen.
        Time.timeScale = 1;
        instence = this.gameObject.GetComponent<UIController>();
    }

    void Update()
    {
        hudWaveText.text = _levelController.CurrentWaveNumber.ToString();
        playerHealthText.fillAmount =player.hitPoints/player.maximumHitPoints;
        // Shown as bullets left / ammo, e.g. 12/60.
        ammoText.text=playerWeapon.CurrentWeaponBehaviorComponent.bulletsLeft+"/"+playerWeapon.CurrentWeaponBehaviorComponent.ammo;
    }

    public void enableHeadShotEffect()
    {
        headShotEffect.SetActive(true);
    }

    public void showStartLevel(string message)
    { 
        
        startLevelText.text = message;
        levelsStartDialog.SetActive(true);

    }
    private List<Constants.itemInfo> itemList;
    public void itemslist(string message)
    {

   
    }

    public void OnCLickLevelStart()
    {
        source.Play();
        levelsStartDialog.SetActive(false);
    }

    public void OnCLickPause()
    {
        source.Play();
        pauseDialog.SetActive(true);
        // Refreshes the slider from the saved sensitivity, 0.5 when never saved.
        sensitivitySlider.value = PlayerPrefs.GetFloat("Sensitivity", 0.5f);
        // Time freezes 0.1 s after the dialog opens; Invoke counts scaled time, which is still
        // running at this point.
        Invoke("timeZero",0.1f);
        if(AddsManager.Instance)
        {
            AddsManager.Instance.ChartBoostPriority();
        }
    }
    void timeZero()
    {
        Time.timeScale = 0;
    }
    public void OnCLickUnPause()
    {
        source.Play();
        // Restores time before closing so the game resumes immediately; a freeze still pending
        // from a quick pause is dropped.
        CancelInvoke("timeZero");
        Time.timeScale = 1;
        pauseDialog.SetActive(false);
    }
    public void OnCLickShowTask()
    {
        source.Play();
        taskDialog.SetActive(true);
         Invoke("timeZero",0.1f);
            if(AddsManager.Instance)
        {
            AddsManager.Instance.ChartBoostPriority();
        }
    }
    public void OnCLickHideTask()
    {
        source.Play();
        CancelInvoke("timeZero");
        Time.timeScale = 1;
        taskDialog.SetActive(false);
    }
    public void OnCLickWatchVideo()
    {
     
    }

    /// <summary>
    /// Resumes play after a game over: the dialog closes, the static game-over flag clears and time
    /// runs again.
    /// </summary>
    public void OnVideoComplete()
    {
        gameOverDialog.SetActive(false);
        LevelsController.isGameOver = false;
        Time.timeScale = 1;
    }

    public void OnCLickReplay()
    {

        source.Play();
        // Time is restored before loading, since game over and level complete freeze it.
        Time.timeScale = 1;
        loading.SetActive(true);
        if (AddsManager.Instance)
        {
            AddsManager.Instance.ShowAdds(false);
        }

        SceneManager.LoadSceneAsync("Gameplay", LoadSceneMode.Single);
    }

    public void OnCLickNextLevel()
    {
        source.Play();
        Time.timeScale = 1;
        if (AddsManager.Instance)
        {
            AddsManager.Instance.ShowAddmobInterstitial();
        }
        // Unlocks the next level index only if it is not already unlocked, then advances the
        // current level: from level 3, level 4's status becomes Unlocked and the current level
        // becomes 4 before Gameplay reloads.
        if (PrefsManager.getCurrentLevelStatus(PrefsManager.getCurrentLevel() + 1) != PrefsManager.unLocked)
        {
            PrefsManager.setCurrentLevelStatus(PrefsManager.getCurrentLevel() + 1, PrefsManager.unLocked);
        }
        PrefsManager.setCurrentLevel(PrefsManager.getCurrentLevel() + 1);
        loading.SetActive(true);
        SceneManager.LoadSceneAsync("Gameplay", LoadSceneMode.Single);
    }
    public void OnCLickHome()
    {
        source.Play();

        Time.timeScale = 1;
        pauseDialog.SetActive(false);
        loading.SetActive(true);
        SceneManager.LoadSceneAsync("Main", LoadSceneMode.Single);
        if (AddsManager.Instance)
        {
            AddsManager.Instance.ShowAdds(false);
        }
    }
    public void TasksList()
    {
        

        ItemsList.SetActive(true);
        // The 1 s delay uses scaled time, so time stops one second after the list opens unless
        // ItemsDialogueClose cancels it.
        Invoke("timeZero", 1);
    }

    /// <summary>
    /// Shows the game-over dialog with its message.
    /// </summary>
    public void GameOver(string message)
    {
        gameOverMessage.text = message;
        gameOverDialog.SetActive(true);
        if (AddsManager.Instance)
        {
            AddsManager.Instance.ShowAdds(true);
        }

        // Freezes time one second after the dialog shows; OnVideoComplete and the scene-loading
        // handlers set it back to 1.
        Invoke("timeZero", 1);
    }

    public void ItemsDialogueClose(GameObject obj)
    {
        obj.SetActive(false);
           CancelInvoke("timeZero");
           Time.timeScale=1;
    }
    public void LevelComplete()
    {
        int reward = _levelController.levelsReward * _levelController.levelsStar;
      

        // Progress is read and written for the level index stored by
        // PrefsManager.getCurrentLevel().
        PrefsManager.setLevelCompleteStatus(PrefsManager.getCurrentLevel(), PrefsManager.completed);
        // An unset best time is 0, so a first completion records its time; later ones only lower it.
        if (PrefsManager.getLevelBestTime(PrefsManager.getCurrentLevel()) == 0 || PrefsManager.getLevelBestTime(PrefsManager.getCurrentLevel()) > _levelController.levelsTime)
        {
            PrefsManager.setLevelBestTime(PrefsManager.getCurrentLevel(), _levelController.levelsTime);
        } 
        // Stars only ever go up: a replay with fewer stars keeps the stored count.
        if (PrefsManager.getLevelsStars(PrefsManager.getCurrentLevel()) < _levelController.levelsStar)
        {
            PrefsManager.setLevelsStars(PrefsManager.getCurrentLevel(), _levelController.levelsStar);
        }
        // All star icons are hidden first, then the first levelsStar are shown; with 2 stars and 3
        // icons, icons 0 and 1 show. levelsStar must not exceed the icon count.
        for (int i = 0; i < playerLevelStar.Length; i++)
        {
            playerLevelStar[i].SetActive(false);
        }
        for (int i = 0; i < _levelController.levelsStar; i++)
        {
            playerLevelStar[i].SetActive(true);
        }
 
        levelCompleteDialog.SetActive(true);
        if(RateUS_Popup.instance)
        {
            RateUS_Popup.instance.CheckRateUS();
        }
        if (AddsManager.Instance)
        {
            AddsManager.Instance.ShowAdds(true);
        }
        // Time freezes one second after the dialog opens, as in GameOver.
        Invoke("timeZero", 1);

    }
}
