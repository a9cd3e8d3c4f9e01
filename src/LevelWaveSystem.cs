/*
 * A level whose mode always reads and stores waveSyatem.
 */
using UnityEngine;

public class LevelWaveSystem : Level {

    public override LevelMode mode { get { return base.mode = LevelMode.waveSyatem; } set { base.mode = LevelMode.waveSyatem; } }
}
