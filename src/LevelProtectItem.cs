/*
 * Fixes the mode to ProtectItem, writing it to the base on every get or set. Both outcome checks
 * return true.
 */
using UnityEngine;

public class LevelProtectItem : Level
{

    public override LevelMode mode { get { return base.mode = LevelMode.ProtectItem; } set { base.mode = LevelMode.ProtectItem; } }
    public override void SetLevel()
    {
    }
    public override bool isLevelComplete()
    {
        return true;
    }

    public override bool isLevelFailed()
    {
        return true;
    }

}
