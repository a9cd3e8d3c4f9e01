// Stand-in for the first-person kit, which is not here: the fields that its callers use, and nothing
// that acts.
using UnityEngine;

public class FPSPlayer : MonoBehaviour
{
    public float hitPoints, maximumHitPoints;
    public FPSWalker FPSWalkerComponent;
}

public class FPSWalker : MonoBehaviour
{
    public CapsuleCollider capsule;
}

public class PlayerWeapons : MonoBehaviour
{
    public WeaponBehavior CurrentWeaponBehaviorComponent;
}

public class WeaponBehavior : MonoBehaviour
{
    public int bulletsLeft, ammo;
    public GameObject weaponMesh;
}

public class CameraControl : MonoBehaviour
{
    public GameObject playerObj;
    public bool thirdPersonActive;
    public Transform[] objectsToLookAtCamera;
}

public static class PlayAudioAtPos
{
    public static void PlayClipAt(AudioClip clip, Vector3 position, float volume, float blend, float minDistance, float pitch, int priority) { }
}

public class FadeOutDecals : MonoBehaviour
{
    public Transform parentObjTransform;
    public GameObject parentObj;
}

public class AzuObjectPool : MonoBehaviour
{
    public static AzuObjectPool instance;
}

public class ArrowObject : MonoBehaviour
{
    public Rigidbody myRigidbody;
    public BoxCollider myBoxCol;
    public bool falling;
}
