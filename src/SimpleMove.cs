/*
 * On each enable, moves the RectTransform to finalPosition after a delay equal to the move's own
 * duration, and snaps back to the starting position on disable.
 */
using UnityEngine;

public class SimpleMove : LeanTween {
    [HideInInspector]public RectTransform Panel;
    public Vector3 finalPosition;
    public float time;
	public LeanTweenType easeType;
	Vector3 startPosition;
    void Awake()
    {
        this.Panel = this.gameObject.GetComponent<RectTransform>();
        startPosition = transform.position;
    }


    void OnEnable()
    {
        LeanTween.move(Panel, finalPosition, time).setEase(easeType).setDelay(time);
    }
    void OnDisable()
    {
        transform.position=startPosition;
    }
}
