/*
 * Static wrappers over PlayerPrefs that persist level progress, weapon choices, cash and grenades.
 * Keys are built by string concatenation, so level 3's stars live under "Level3Stars", and every
 * setter calls PlayerPrefs.Save right away. The public strings are the status values the game
 * stores and compares against.
 */
using UnityEngine;

public class PrefsManager : MonoBehaviour
{
    public static string locked = "Locked";
    public static string unLocked = "Unlocked";
    public static string completed = "Completed";
    public static string yes = "Yes";
    public static string no = "No";
    public static void setLevelsStars(int level, int stars)
    {
        PlayerPrefs.SetInt("Level" + level + "Stars", stars);
        PlayerPrefs.Save();
    }
    public static int getLevelsStars(int level)
    {
        return PlayerPrefs.GetInt("Level" + level + "Stars", 0);
    }

    public static void setLevelBestTime(int level, int second)
    {
        PlayerPrefs.SetInt("Level" + level + "BestTime", second);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// A stored 0 is also the unset default, so callers cannot tell an unplayed level from a zero
    /// time.
    /// </summary>
    public static int getLevelBestTime(int level)
    {
        return PlayerPrefs.GetInt("Level" + level + "BestTime", 0);
    }


    public static void setFirstTimePlay(string status)
    {
        PlayerPrefs.SetString("FirstTimePlayer", status);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Returns an empty string until a status has been stored.
    /// </summary>
    public static string getFirstTimePlay()
    {
        return PlayerPrefs.GetString("FirstTimePlayer");
    }

    /// <summary>
    /// Adds to the stored total rather than replacing it: with 100 stored, setTotalCash(50) leaves
    /// 150; a negative amount subtracts.
    /// </summary>
    public static void setTotalCash(int amount)
    {
        PlayerPrefs.SetInt("PlayerTotalCash", getTotalCash() + amount);
        PlayerPrefs.Save();
    }
    public static int getTotalCash()
    {
        return PlayerPrefs.GetInt("PlayerTotalCash");
    }

    public static void setCurrentLevel(int index)//set Current Level Count
    {
        PlayerPrefs.SetInt("CurrentLevel", index);
        PlayerPrefs.Save();
    }
    public static int getCurrentLevel()//Get current Level count
    {
        return PlayerPrefs.GetInt("CurrentLevel");
    }

    //complete
    public static void setLevelCompleteStatus(int index, string status)
    {
        PlayerPrefs.SetString("Level" + index + "CompleteStatus", status);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Returns "Null" for a level with no stored status.
    /// </summary>
    public static string getLevelCompleteStatus(int index)
    {
        return PlayerPrefs.GetString("Level" + index + "CompleteStatus", "Null");
    }



    public static void setCurrentLevelStatus(int index, string status)
    {
        PlayerPrefs.SetString("CurrentLevel" + index + "Status", status);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Uses a separate key pattern from the complete status, "CurrentLevel" + index + "Status", and
    /// returns an empty string when unset.
    /// </summary>
    public static string getCurrentLevelStatus(int index)
    {
        return PlayerPrefs.GetString("CurrentLevel" + index + "Status");
    }


    public static void setSelectedGun(int index)
    {
        PlayerPrefs.SetInt("SelectedGun", index);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Defaults to gun 1 when nothing is stored, while the secondary defaults to 0.
    /// </summary>
    public static int getSelectedGun()
    {
        return PlayerPrefs.GetInt("SelectedGun",1);
    }

    public static void setGunStatus(int gunID, string status)
    {
        PlayerPrefs.SetString("SetGun" + gunID + "Status", status);
        PlayerPrefs.Save();
    }
    /// <summary>
    /// Unset gun and secondary statuses read back as empty strings, not as PrefsManager.locked.
    /// </summary>
    public static string getGunStatus(int gunID)
    {
        return PlayerPrefs.GetString("SetGun" + gunID + "Status");
    }
    public static void setSelectedSecondary(int index)
    {
        PlayerPrefs.SetInt("SelectedSecondaryGun", index);
        PlayerPrefs.Save();
    }
    public static int getSelectedSecondary()
    {
        return PlayerPrefs.GetInt("SelectedSecondaryGun",0);
    }

    public static void setSecondaryStatus(int gunID, string status)
    {
        PlayerPrefs.SetString("SetSecondary" + gunID + "Status", status);
        PlayerPrefs.Save();
    }
    public static string getSecondaryStatus(int gunID)
    {
        return PlayerPrefs.GetString("SetSecondary" + gunID + "Status");
    }

    /// <summary>
    /// Also additive, on top of a default of 3: on a fresh install setGrenadesAmount(2) stores 5.
    /// </summary>
    public static void setGrenadesAmount(int amount)
    {
        PlayerPrefs.SetInt("Grenades", getGrenadesAmount() + amount);
        PlayerPrefs.Save();

    }
    public static int getGrenadesAmount()
    {
        return PlayerPrefs.GetInt("Grenades",3);
    }


}
