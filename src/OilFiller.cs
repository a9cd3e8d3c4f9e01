/*
 * Runs an oil-barrel delivery task. Awake shuffles the barrel objects and activates a random 8 to
 * 14 of them, and that number is the required count; the player carries one barrel at a time.
 * PickOilBox starts carrying with a saved fill, DropOilBox throws a pickup holding that fill back
 * into the world, and holding the refill button fills the carried barrel through a coroutine.
 * barelFillAmount is shared by these paths, so progress survives drops and released buttons.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class oilFiller : MonoBehaviour
{
    [SerializeField] private float fillSpeed = 0.01f;
    [Separator("Object actvate and deactivate on pink")]
    public GameObject[] objectToDeactivate;
    public GameObject[] ObjectToActivate;
    [SerializeField] private GameObject weponControl;
    [Separator("object to drop when item Drop")]
    public GameObject OilPrefab;
    [Separator("UI")]
    [SerializeField] private GameObject refillButton;
    public Sprite oilPicupImage;
    [SerializeField] private GameObject OilFillBar;
    [SerializeField] private Text BarelsCount;
    [SerializeField] private GameObject oilDisplayer;
    [Separator("Animated Barel")]
    [SerializeField] private GameObject animObject;
    [SerializeField] private Vector3 fillRotation;
    [SerializeField] private Vector3 IdleRotation;
    [Separator("Oil barell")]
    [SerializeField] private GameObject[] oilBarel;
    [SerializeField] private int TotalBarelsRequired = 2;
    Transform mainCamTransform;
    CameraControl CameraControlComponent;
    int barelFillCount;
    GameObject playerObj;
    bool barelInhand;
    float barelFillAmount;
    float dropVel = 1.0f;
    /// <summary>
    /// Static handle to the instance whose Awake ran last; other scripts reach the filler through
    /// it.
    /// </summary>
    public static oilFiller instence;
    void Awake()
    {

        barelInhand = false;
        instence = GetComponent<oilFiller>();
        // Shuffling first makes the first TotalBarelsRequired entries a random subset;
        // Random.Range(8, 15) gives 8 to 14, so the array needs at least 14 entries.
        oilBarel = Shuffle(oilBarel);
        TotalBarelsRequired = Random.Range(8, 15);
        for (int i = 0; i < TotalBarelsRequired; i++)
        {
            oilBarel[i].SetActive(true);
        }
    }
    /// <summary>
    /// Fisher–Yates shuffle done in place; the same array is returned, not a copy.
    /// </summary>
    GameObject[] Shuffle(GameObject[] array)
    {
        var count = array.Length;

        var last = count - 1;
        for (var i = last; i > 0; --i)
        {
            // The upper bound is exclusive, so i + 1 lets an element stay in its own slot.
            var r = Random.Range(0, i + 1);
            var tmp = array[r];
            array[r] = array[i];
            array[i] = tmp;
        }

        return array;
    }
    void RandomOilBoxes()
    {
        int i = Random.Range(8, 16);
    }
    void Start()
    {
        animObject.SetActive(false);
        mainCamTransform = Camera.main.transform;
        CameraControlComponent = mainCamTransform.GetComponent<CameraControl>();
        playerObj = CameraControlComponent.playerObj;
        oilDisplayer.SetActive(true);
        BarelsCount.text = "0/" + TotalBarelsRequired;
    }
    public bool CanPicOil()
    {
        return barelInhand;
    }
    public void PickOilBox(float fillAmount)
    {
        barelFillAmount = fillAmount;
        OilFillBar.transform.GetChild(0).GetComponent<Image>().fillAmount = fillAmount;
        changepickStatus(true);
    }

    public void DropOilBox()
    {
        if (OilPrefab)
        {
            GameObject Barel;
            // In first person the barrel spawns at the camera position, in third person at the
            // player's position; both add 0.25 forward and 0.25 down.
            if (!CameraControlComponent.thirdPersonActive)
                Barel = Instantiate(OilPrefab, mainCamTransform.position + playerObj.transform.forward * 0.25f + Vector3.up * -0.25f, mainCamTransform.rotation);
            else
                Barel = Instantiate(OilPrefab, playerObj.transform.position + playerObj.transform.forward * 0.25f + Vector3.up * -0.25f, mainCamTransform.rotation);

            Barel.GetComponent<Rigidbody>().AddForce(playerObj.transform.forward * dropVel, ForceMode.Impulse);
            float rotation;
            // Each axis gets a torque impulse of 7 or -7 by coin flip, so the thrown barrel
            // tumbles randomly.
            if (Random.value > 0.5f)
                rotation = 7;
            else
                rotation = -7;
            Barel.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.up * rotation, ForceMode.Impulse);
            if (Random.value > 0.5f)
                rotation = 7;
            else
                rotation = -7;
            Barel.GetComponent<Rigidbody>().AddRelativeTorque(Vector3.right * rotation, ForceMode.Impulse);
            // The pickup inherits the partial fill, so picking it up again resumes from that
            // amount.
            Barel.GetComponent<PetrolBoxPickup>().fillAmount = barelFillAmount;
            barelFillAmount = 0;
        }
        changepickStatus(false);
    }
    void changepickStatus(bool oilBoxPicked)
    {
        animObject.transform.localRotation = Quaternion.Euler(IdleRotation);
        animObject.SetActive(oilBoxPicked);
        barelInhand = oilBoxPicked;
        for (int i = 0; i < ObjectToActivate.Length; i++)
        {
            ObjectToActivate[i].SetActive(oilBoxPicked);
        }
        for (int i = 0; i < objectToDeactivate.Length; i++)
        {
            objectToDeactivate[i].SetActive(!oilBoxPicked);
        }
        weponControl.GetComponent<PlayerWeapons>().CurrentWeaponBehaviorComponent.weaponMesh.SetActive(!oilBoxPicked);
    }


    public void SetRefillButton(bool status)// refill button
    {

        // The button shows only when a barrel is carried and status is true; any other call hides
        // it and also stops a running refill.
        if (CanPicOil() && status)
        {
            refillButton.SetActive(status);
        }
        else
        {
            refillButton.SetActive(false);
            StopRefil();
        }
    }
    public void RefilCar()//on Press Down
    {
        StartCoroutine(refillCar());
    }

    public void StopRefil()//on Press Up
    {
        // Stops every coroutine on this component, which ends refillCar; barelFillAmount is left
        // as is, so a later press continues from it.
        StopAllCoroutines();
        animObject.transform.localRotation = Quaternion.Euler(IdleRotation);
        OilFillBar.SetActive(false);

    }

    IEnumerator refillCar()//coroutine to refill car
    {
        OilFillBar.SetActive(true);
        animObject.transform.localRotation = Quaternion.Euler(fillRotation);
        // Each step adds fillSpeed and waits about one frame; from 0 with fillSpeed 0.01 that is
        // 100 steps. The do-while adds at least once even if the barrel is already full.
        do
        {
            barelFillAmount += fillSpeed;
            OilFillBar.transform.GetChild(0).GetComponent<Image>().fillAmount = barelFillAmount;
            yield return new WaitForSeconds(Time.deltaTime);
        } while (barelFillAmount < 1);
        // A full barrel is consumed, not dropped: the count rises, the fill resets,
        // LevelsController is asked once the required count is reached, and the hands empty.
        barelFillCount++;
        BarelsCount.text = barelFillCount + "/" + TotalBarelsRequired;
        OilFillBar.SetActive(false);
        barelFillAmount = 0;
        if (barelFillCount >= TotalBarelsRequired)
        {
            LevelsController.instence.checkIsLevelComplete(true);
        }
        changepickStatus(false);
    }
}
