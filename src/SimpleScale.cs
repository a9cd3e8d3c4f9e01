using UnityEngine;

/// <summary>
/// Scales the panel to finalSize on enable, ping-ponging forever when isLoop is set, otherwise
/// once.
/// </summary>
public class SimpleScale : MonoBehaviour
{
    [HideInInspector]public RectTransform Panel;
    public Vector3 finalSize;
	public bool isLoop;
    public float time;
	public LeanTweenType easeType;
    void OnEnable()
    {

        this.Panel = this.gameObject.GetComponent<RectTransform>();
		if(isLoop)
		LeanTween.scale(Panel, finalSize, time).setEase(easeType).setLoopPingPong();
		else
		LeanTween.scale(Panel, finalSize, time).setEase(easeType).setLoopOnce();

    }
    void OnDisable()
    {
        // Ends the tween, looping or not, so the next enable does not stack another on it.
        LeanTween.cancel(gameObject);
    }
}
