/*
 * Base for level components, holding the scene references shared by all modes, a virtual mode, and
 * completion and failure checks that subclasses override.
 */
using UnityEngine;

public  enum LevelMode { waveSyatem, TimeTrial, ProtectItem }
public abstract class Level : MonoBehaviour
{
  

    [Separator("Genral Setting For Each Level")]
    public string LevelStartMessage;
    public string[] TaskTextMessage;
    public Transform[] playerStartPosition;

    public bool useCompanions;
    public GameObject[] companions;
    public GameObject[] companionsStartPositions;
    public Transform[] objectsToLookAtCamera;

    public virtual LevelMode mode { get; set; }
    public virtual void SetLevel()
    {
        Debug.Log("level for this mode is not set");
    }

    /// <summary>
    /// Activates each companion and moves it to the start object at the same index.
    /// companionsStartPositions needs at least as many entries as companions, and a null entry
    /// leaves that companion where it is.
    /// </summary>
    protected void genralSetting()
    {
        if (useCompanions)
        {
            for (int i = 0; i < companions.Length; i++)
            {
                companions[i].SetActive(true);
                if (companionsStartPositions[i])
                    companions[i].transform.position = companionsStartPositions[i].transform.position;
            }
        }
    }
    public virtual bool isLevelComplete()
    {
        return true;
    }

    public virtual bool isLevelFailed()
    {
        return true;
    }
}
