/*
 * Keeps one map icon per enabled object: one second after each enable it replaces any earlier icon
 * with a new one at the object's x and z and the fixed yPosition, and destroys it on disable.
 */
using UnityEngine;

public class SapwnMapIcon : MonoBehaviour
{
    [SerializeField] GameObject mapiconPrefab;
    GameObject mapiconReference;
    [SerializeField] float yPosition = -55;
    void OnEnable()
    {
        Invoke("SpawnMapIcon", 1f);
    }

    void SpawnMapIcon()
    {
        if (mapiconReference)
        {
            Destroy(mapiconReference);
        }
        if (this.gameObject.activeInHierarchy)
        {
            mapiconReference = Instantiate(mapiconPrefab, new Vector3(transform.position.x, yPosition, transform.position.z), mapiconPrefab.transform.rotation);
        }
    }
    void OnDisable()
    {
        Destroy(mapiconReference);
    }

}
