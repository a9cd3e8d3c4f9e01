/*
 * A pickup that, when PickUpItem is called with the using object, passes its fillAmount to
 * oilFiller.instence.PickOilBox, plays its pickup sound, and destroys itself if removeOnUse is
 * set. Each time the object is enabled, it spawns a map icon one second later, and it destroys
 * that icon when disabled. Start caches the player through the main camera's CameraControl and
 * stops the pickup's collider from colliding with the player's capsule.
 */
using UnityEngine;

public class PetrolBoxPickup : MonoBehaviour
{
	private Transform myTransform;
	private FPSPlayer FPSPlayerComponent;
	[SerializeField]
	private GameObject mapiconPrefab;
	private GameObject mapiconReference;

	[HideInInspector]
	public float fillAmount;

	[Tooltip("Sound to play when picking up this item.")]
	public AudioClip pickupSound;
	[Tooltip("Sound to play when health is full and item cannot be used.")]
	public AudioClip fullSound;
	[Tooltip("True if this pickup should disappear when used/activated by player.")]
	public bool removeOnUse = true;

    void Start()
    {
        myTransform = transform;

        FPSPlayerComponent = Camera.main.transform.GetComponent<CameraControl>().playerObj.GetComponent<FPSPlayer>();
        // Needs a Collider on this object and a walker capsule on the player, or this throws.
        Physics.IgnoreCollision(myTransform.GetComponent<Collider>(), FPSPlayerComponent.FPSWalkerComponent.capsule, true);
    }
    void OnEnable()
    {
        // Invoke by name runs the spawn one second after each enable.
        this.Invoke("SpawnMapIcon", 1f);
    }

    void SpawnMapIcon()
    {
        // Clears an icon left from an earlier enable so only one stays in the scene.
        if (mapiconReference)
        {
            Destroy(mapiconReference);
        }

        if (gameObject.activeInHierarchy)
        {
            // Keeps the pickup's x and z but fixes height at -55, whatever the pickup's own
            // height.
            mapiconReference = Instantiate(mapiconPrefab, new Vector3(transform.position.x, -55f, transform.position.z), mapiconPrefab.transform.rotation);
        }


    }

    void OnDisable()
    {

        Destroy(mapiconReference);

    }

    void PickUpItem(GameObject user)
	{
		// Replaces the player cached in Start with the user passed in.
		FPSPlayerComponent = user.GetComponent<FPSPlayer>();
		    
        oilFiller.instence.PickOilBox(fillAmount);

        if (pickupSound)
		{
			PlayAudioAtPos.PlayClipAt(pickupSound, myTransform.position, 0.75f, 1f, 1f, 1f, 500);
		}

		// With removeOnUse false the pickup stays and can be used again.
		if (removeOnUse)
		{
            FreePooledObjects();
            GameObject.Destroy(gameObject);
		}

    }

    /// <summary>
    /// Detaches pooled children before Destroy: decals return under the pool and are deactivated,
    /// and arrows are unparented and made to fall.
    /// </summary>
    void FreePooledObjects()
    {
        FadeOutDecals[] pooledObjectsA = gameObject.GetComponentsInChildren<FadeOutDecals>(true);
        foreach (FadeOutDecals fadeOutDecalsI in pooledObjectsA)
        {
            fadeOutDecalsI.parentObjTransform.parent = AzuObjectPool.instance.transform;
            fadeOutDecalsI.parentObj.SetActive(false);
        }
        ArrowObject[] pooledObjectsE = gameObject.GetComponentsInChildren<ArrowObject>(true);
        foreach (ArrowObject g in pooledObjectsE)
        {
            g.transform.parent = null;
            g.myRigidbody.isKinematic = false;
            g.myBoxCol.isTrigger = false;
            g.gameObject.tag = "Usable";

            g.falling = true;
        }

    }

	
}
