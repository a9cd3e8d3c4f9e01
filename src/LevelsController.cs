/*
 * Sets up the chosen level in the gameplay scene and tracks its outcome. Awake hides every level
 * object and picks one from saved progress or an editor test override. It then writes that level's
 * task list to the HUD and places the player at a random start point. Two self-rescheduling timers
 * count level time down or up once per second and lower the star rating at two thresholds. Static
 * isGameOver and isLevelComplete flags stop the timers, and OnEnable resets them because statics
 * outlive scene loads.
 */
using Exploder;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsController : MonoBehaviour
{

	[SeparatorAttribute("Test Settings")]
	[SerializeField] bool testLevel;
	[SerializeField] int levelNumber;
	public bool isClearPlayerPrefs;

    [SeparatorAttribute("Settings")]
    public ExploderObject enemyExploder;
	public ExploderObject otherItemsExploder;
	public GameObject[] levels;
	public Sprite[] gunsScope;
	public UIController _UIController;
	public PlayerWeapons player;
	[HideInInspector]
	public int CurrentWaveNumber, EnemyKillCount,levelsFriendly,levelsTime,levelsMin3StarTime, levelsMin2StarTime, levelsBullet, levelsHeadshot, levelsReward;
	[HideInInspector]
	public int levelsStar = 3;
	[HideInInspector]
	public Level currentLevel;
	[HideInInspector]
	public int ItemCollectCount;

	public static LevelsController instence = null;
	[SerializeField]
	CameraControl cameraControl;
	public GameObject ourPlayer;
	public GameObject ennviroment, friendlySoldiers;
	public static bool isGameOver, isLevelComplete;
	void Awake()
	{
      
        ennviroment.SetActive(true);
        friendlySoldiers.SetActive(true);

		instence = gameObject.GetComponent<LevelsController>();
        // In the editor only, clears all saved progress when the flag is set.
        if (Application.isEditor && isClearPlayerPrefs)
            PlayerPrefs.DeleteAll();
		for (int i = 0; i < levels.Length; i++)
		{
			levels[i].SetActive(false);
		}
		int currentLevel = PrefsManager.getCurrentLevel();
		if (Application.isEditor && testLevel) {
			currentLevel = levelNumber;
		}
		
		// Only the chosen level's component is kept here, and its object stays inactive until
		// OnClickStart.
		this.currentLevel = levels[currentLevel].GetComponent<Level>();
        cameraControl.objectsToLookAtCamera = this.currentLevel.objectsToLookAtCamera;
		// Task lines are prefixed with "-" and joined by newlines, so {"A","B"} gives "-A\n-B".
		// With no tasks, the existing text is kept.
		if (this.currentLevel.TaskTextMessage.Length > 0)
		{
			_UIController.taskText.text = string.Empty;
		}
		for (int i = 0; i < this.currentLevel.TaskTextMessage.Length; i++)
		{
			_UIController.taskText.text += "-" + this.currentLevel.TaskTextMessage[i];
			if (i < this.currentLevel.TaskTextMessage.Length - 1)
			{
				_UIController.taskText.text += "\n";
			}
		}
		int randomPos = Random.Range(0, this.currentLevel.playerStartPosition.Length);
		ourPlayer.transform.root.rotation = this.currentLevel.playerStartPosition[randomPos].rotation;
		ourPlayer.transform.position = this.currentLevel.playerStartPosition[randomPos].position;
	}

	void OnEnable()
	{
		isGameOver = false;
		isLevelComplete = false;

	}
	// Use this for initialization
	void Start()
	{
		_UIController.showStartLevel(currentLevel.LevelStartMessage);
	}
    public void levelsCountDownTime()
	{
	     	// Zero or fewer stars ends the game at once.
	     	if (levelsStar <= 0) {
			_UIController.GameOver("Try Not To Hit Freindly");
			isGameOver = true;
		}
		else {
		if (levelsTime > 0 && !isLevelComplete && !isGameOver)
		{
            // Each tick checks the thresholds before decrementing. With levelsTime 60, a 3-star
            // mark of 40 and a 2-star mark of 20, stars go from 3 to 2 at 40 and are set to 1 at
            // 20, and at 0 the level is lost as too slow.
            if(levelsTime == levelsMin3StarTime)
            {
                levelsStar--;
			}
            else if (levelsTime == levelsMin2StarTime)
            {
                levelsStar=1;
			}
            levelsTime--;
            Invoke("levelsCountDownTime", 1.0f);
		}
		else if (levelsTime <= 0 && !isLevelComplete && !isGameOver)
		{
			_UIController.GameOver("You Need To Be More Fast");
			isGameOver = true;
		}
		}
	}
	/// <summary>
	/// Counts up with the same star thresholds and stops only when one of the flags is set.
	/// </summary>
	public void CountLevelsTime()
	{
		if (!isLevelComplete && !isGameOver)
		{
            if (levelsTime == levelsMin3StarTime)
            {
                levelsStar--;
            }
            else if (levelsTime == levelsMin2StarTime)
            {
                levelsStar = 1;
            }
            levelsTime++;
            Invoke("CountLevelsTime", 1.0f);
		}
	}

	public void checkIsLevelComplete(bool ShowComplete = false)
	{

		if (currentLevel.isLevelComplete() || ShowComplete)
		{
			LevelComplete();

		}

	}
	
	public void OnClickStart()
	{
		currentLevel.gameObject.SetActive(true);
		ItemCollectCount = 0;
		CurrentWaveNumber = 0;

	}

	void LevelComplete()
	{
		isLevelComplete = true;
		// The flag stops the timers at once, and the complete screen follows 1.5 seconds later.
		Invoke("setLevelComplete", 1.5f);

	}
	void setLevelComplete()
	{
			_UIController.LevelComplete();

	}

	public void LevelFaild()
	{
		isGameOver = true;
		Invoke("setLevelFaild", 0.5f);
	}

	public void LevelFaild(float delay)
	{
		isGameOver = true;
		Invoke("setLevelFaild", delay);
	}

	void setLevelFaild()
	{
			_UIController.GameOver("Next Time Be Ready");

	}

}
