/*
 * Drives one level button in the selection menu from saved progress. Locked levels show the lock,
 * hide the button background and disable input. Unlocked levels show the best time and earned
 * stars when completed, or "--:--" otherwise. Start and OnEnable apply the same state, so the
 * button refreshes each time its panel reappears. Clicking saves the level index and starts
 * loading gameplay.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LevelSelection : MonoBehaviour {

	public int levelNo;
	public Text levelTxt;
	public GameObject levelLock,starPanel;
    public GameObject[] star;
	public AudioClip tapSound;
	public AudioSource source;
	public Text levelTimeText;
	[HideInInspector]
	public Button levelButton;
	// Use this for initialization
	void Awake()
	{
		levelButton = gameObject.GetComponent<Button>();

	}
	void OnEnable()
	{
		// Any status other than unLocked counts as locked.
		if (PrefsManager.getCurrentLevelStatus(levelNo) != PrefsManager.unLocked)
		{
			levelLock.SetActive(true);
			levelLock.transform.parent.gameObject.GetComponent<Image>().enabled = false;
			levelButton.interactable = false;
            for (int j = 0; j < star.Length; j++)
            {
                star[j].SetActive(false);
            }
          
		}
		else
		{
			levelLock.SetActive(false);
			levelLock.transform.parent.gameObject.GetComponent<Image>().enabled = true;
			levelButton.interactable = true;
			if (PrefsManager.getLevelCompleteStatus(levelNo) == PrefsManager.completed)
			{
				levelTimeText.text = PrefsManager.getLevelBestTime(levelNo) + " sec";
				starPanel.SetActive(true);
                for (int j = 0; j < star.Length; j++)
                {
                    star[j].SetActive(false);
                }
                // All stars are hidden first so only the saved count stays lit. That count must
                // not exceed star.Length.
                for (int j = 0; j < PrefsManager.getLevelsStars(levelNo); j++)
                {
                    star[j].SetActive(true);
                }
               
			}
			else
			{ 
                for (int j = 0; j < star.Length; j++)
                {
                    star[j].SetActive(false);
                }
                levelTimeText.text = "--:--";
			}
		}
	}
	void Start()
	{
		// levelNo is zero-based, so level 0 is labelled "1". The label is on the first child of
		// levelTxt.
		levelTxt.transform.GetChild(0).transform.gameObject.GetComponent<Text>().text = (levelNo + 1) + string.Empty;
	

		if (PrefsManager.getCurrentLevelStatus(levelNo) != PrefsManager.unLocked)
		{
			levelLock.SetActive(true);
			levelLock.transform.parent.gameObject.GetComponent<Image>().enabled = false;
			levelButton.interactable = false;
			// Start also hides the number label on locked levels, which OnEnable does not.
			levelTxt.transform.gameObject.SetActive(false);
		}
		else
		{
			levelLock.SetActive(false);
			levelButton.interactable = true;
			levelLock.transform.parent.gameObject.GetComponent<Image>().enabled = true;
			levelTxt.transform.gameObject.SetActive(true);
            if (PrefsManager.getLevelCompleteStatus(levelNo) == PrefsManager.completed)
            {
                levelTimeText.text = PrefsManager.getLevelBestTime(levelNo) + " sec";
                starPanel.SetActive(true);
                for (int j = 0; j < star.Length; j++)
                {
                    star[j].SetActive(false);
                }
                for (int j = 0; j < PrefsManager.getLevelsStars(levelNo); j++)
                {
                    star[j].SetActive(true);
                }

            }
            else
            {
                for (int j = 0; j < star.Length; j++)
                {
                    star[j].SetActive(false);
                }
                levelTimeText.text = "--:--";
            }
        }
	}

	/// <summary>
	/// The index is saved before loading so that LevelsController, which reads the current level in
	/// Awake, opens this one.
	/// </summary>
	public void loadLevel()
	{
		source.Play();
		PrefsManager.setCurrentLevel(levelNo);
		LoadNext();
	}
	/// <summary>
	/// Shows the loading screen, which itself loads "Gameplay", and also calls LoadSceneAsync
	/// directly.
	/// </summary>
	public void LoadNext()
	{
		MainUIController.Instance.LoadingOn();
		SceneManager.LoadSceneAsync("Gameplay");
	}
}
