/*
 * A pickup that, when PickUpItem is called, calls CircleSetting.instance.SetShirinkingSpeed, plays
 * its pickup sound, and destroys itself if removeOnUse is set. Start caches the player through the
 * main camera's CameraControl and turns off collision between this pickup's collider and the
 * player's capsule. Before destroying itself, it moves child pooled decals back under
 * AzuObjectPool and sets stuck arrows free so they fall.
 */
using UnityEngine;

public class SlowShirinkingPickup : MonoBehaviour
{
	private Transform myTransform;
	private FPSPlayer FPSPlayerComponent;


	[Tooltip("Sound to play when picking up this item.")]
	public AudioClip pickupSound;
	[Tooltip("Sound to play when health is full and item cannot be used.")]
	public AudioClip fullSound;
	[Tooltip("If not null, this texture used for the pick up crosshair of this item.")]
	public Sprite SlowShirinkingPickupReticle;
	[Tooltip("True if this pickup should disappear when used/activated by player.")]
	public bool removeOnUse = true;

    void Start()
    {
        myTransform = transform;

        FPSPlayerComponent = Camera.main.transform.GetComponent<CameraControl>().playerObj.GetComponent<FPSPlayer>();
        // Throws if this object has no Collider or the player has no walker capsule.
        Physics.IgnoreCollision(myTransform.GetComponent<Collider>(), FPSPlayerComponent.FPSWalkerComponent.capsule, true);
    }
    void PickUpItem(GameObject user)
	{
		// Overwrites the player cached in Start with the user's component.
		FPSPlayerComponent = user.GetComponent<FPSPlayer>();
        CircleSetting.instance.SetShirinkingSpeed();

        if (pickupSound)
		{
			PlayAudioAtPos.PlayClipAt(pickupSound, myTransform.position, 0.75f, 1f, 1f, 1f, 500);
		}

		// When removeOnUse is false, each later use calls SetShirinkingSpeed again.
		if (removeOnUse)
		{
            FreePooledObjects();
            GameObject.Destroy(gameObject);
		}

    }

    void FreePooledObjects()
    {
        // Passing true also finds inactive children, so hidden decals are returned to the pool
        // too.
        FadeOutDecals[] pooledObjectsA = gameObject.GetComponentsInChildren<FadeOutDecals>(true);
        foreach (FadeOutDecals fadeOutDecalsI in pooledObjectsA)
        {
            fadeOutDecalsI.parentObjTransform.parent = AzuObjectPool.instance.transform;
            fadeOutDecalsI.parentObj.SetActive(false);
        }
        ArrowObject[] pooledObjectsE = gameObject.GetComponentsInChildren<ArrowObject>(true);
        foreach (ArrowObject g in pooledObjectsE)
        {
            // Unparenting keeps arrows alive when this object is destroyed; non-kinematic,
            // non-trigger physics lets them drop.
            g.transform.parent = null;
            g.myRigidbody.isKinematic = false;
            g.myBoxCol.isTrigger = false;
            g.gameObject.tag = "Usable";

            g.falling = true;
        }

    }

	
}
