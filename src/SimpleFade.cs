/*
 * Each time the object is enabled, tweens its RectTransform's alpha from alphaSizeFrom to
 * alphaSizeTo over time seconds with the chosen ease.
 */
using UnityEngine;
    public class SimpleFade : MonoBehaviour {
    [HideInInspector]public RectTransform Panel;
    public float alphaSizeFrom;
    public float alphaSizeTo = 1;
    public float time = 2;
    public LeanTweenType easeType;
    void Awake()
    {
        
    }


    void OnEnable()
    {
        this.Panel = this.gameObject.GetComponent<RectTransform>();
        LeanTween.alpha(Panel, alphaSizeTo, time).setFrom(alphaSizeFrom).setDelay(0f).setEase(easeType);
    }
}
