/*
 * A level whose mode always reads and stores TimeTrial.
 */
using UnityEngine;

public class LevelTime : Level {

    public override LevelMode mode { get { return base.mode = LevelMode.TimeTrial; } set { base.mode = LevelMode.TimeTrial; } }
}
