using UnityEngine;

/// <summary>
/// Rotates around world up by angle and back forever, ping-ponging on each enable.
/// </summary>
public class SimpleRotate : MonoBehaviour
{
    [HideInInspector]public GameObject Panel;
    public float time = 2;
    public float angle = 360;
	public LeanTweenType easeType = LeanTweenType.easeOutElastic;
    void OnEnable()
    {
        this.Panel = this.gameObject;
        LeanTween.rotateAround(Panel, Vector3.up, angle, time).setEase(easeType).setLoopPingPong();

    }
    void OnDisable()
    {
        // Ends the endless tween, so the next enable does not stack another on it.
        LeanTween.cancel(gameObject);
    }
}
