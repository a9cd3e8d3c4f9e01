/*
 * Exposes a static instance whose methods halve one of ChangeCircle's shared speed factors for
 * five seconds. CancelInvoke restarts that window on repeated calls, and the reset methods are
 * found by their string names.
 */
using UnityEngine;

public class CircleSetting : MonoBehaviour {
    public static CircleSetting instance;

	// Use this for initialization
	void Awake () {
        instance = GetComponent<CircleSetting>();

	}

    public void SetShirinkingSpeed()
    {

        ChangeCircle.timeSpeedForShirinking = 0.5f;
        CancelInvoke("ResetShirinkingSpeed");
        Invoke("ResetShirinkingSpeed", 5);

    }
    void ResetShirinkingSpeed()
    {
        ChangeCircle.timeSpeedForShirinking = 1;

    }
    public void SetTimeSpeed()
    {

        ChangeCircle.timeSpeedForTimePassing = 0.5f;
        CancelInvoke("ResetSetTimeSpeed");
        Invoke("ResetSetTimeSpeed", 5);

    }
    void ResetSetTimeSpeed()
    {

        ChangeCircle.timeSpeedForTimePassing = 1;

    }
}
