/*
 * Runs one stage of a shrinking play zone, with stages chained through nextZonWall. StartTimeCount
 * shows this stage's wall, moves the next stage's wall to a random candidate point, and counts
 * seconds down on the HUD. At zero it may report a win. It then shrinks and moves this wall toward
 * the next wall's scale and position, starts the next stage's countdown and deactivates itself.
 * The two static speed factors are shared by every stage and are changed by CircleSetting.
 */
using System.Collections;
using UnityEngine;

public class ChangeCircle : MonoBehaviour
{
    /// <summary>
    /// Divides the one-second countdown wait, so 0.5 makes each displayed second last two seconds.
    /// </summary>
    public static float timeSpeedForTimePassing = 1;
    /// <summary>
    /// Multiplies the per-tick lerp step, so lower values stretch the shrink over more ticks.
    /// </summary>
    public static float timeSpeedForShirinking = 1;

    GameObject ZoneWall;
    [Separator("zone wall")] public GameObject nextZonWall, ZoneWallMeshObject;
    [SerializeField] Transform[] nextZonePosition;
    [Separator("Automatic Shrinking Setting")] [SerializeField] bool startTimeCountingAutomatic;
    [Separator("Map Image")] [SerializeField] SpriteRenderer mapImage;

    float radius;

    [Separator("Game Settings")] [SerializeField] bool winAfterTime;
    [Separator("Wall Zone Setting ")] [SerializeField] float timeToShirink = 0.1f;

    /// <summary>
    /// The countdown decrements this before each display and never resets it, so 230 first shows "3
    /// : 49".
    /// </summary>
    [SerializeField] int timeBeforeShrinking = 230;
    public int damageAmount = 10;
    // Use this for initialization
    void Start()
    {
        ZoneWall = gameObject;
        // Stages without this flag start counting only when the previous stage finishes shrinking
        // and calls StartTimeCount on them.
        if (startTimeCountingAutomatic)
        {
            StartTimeCount();
        }
    }

    public void ShirinkArea()
    {
        StartCoroutine(_Shirink());
    }

    IEnumerator _Shirink()
    {
        // The final stage has no next wall to shrink to.
        if (!nextZonWall) yield break;
        // Only the X scale is read, and it is applied to both X and Z while Y is kept.
        float initialSize = ZoneWall.transform.localScale.x;
        float finalSize = nextZonWall.transform.localScale.x;

        Vector3 initialPosition = transform.position;
        Vector3 finalPosition = nextZonWall.transform.position;

        // Per-tick lerp step. Example: timeToShirink 0.1 with fixedDeltaTime 0.02 gives 5 ticks,
        // and _speed is 1/5.
        float _speed = 1 / (timeToShirink / Time.fixedDeltaTime);
        float distanceCovered = 0;

        // Mathf.Lerp clamps its fraction to 0..1, so the last pass, where distanceCovered goes
        // past 1, lands exactly on the next wall's size and position.
        do
        {
            // distanceCovered is used as the lerp fraction; a slow-down factor of 0.5 doubles the
            // tick count.
            distanceCovered += _speed * timeSpeedForShirinking;

            radius = Mathf.Lerp(initialSize, finalSize, distanceCovered);
            ZoneWall.transform.localScale = new Vector3(radius, ZoneWall.transform.localScale.y, radius);
            ZoneWall.transform.position = Vector3.Lerp(initialPosition, finalPosition, distanceCovered);
            yield return new WaitForSeconds(Time.fixedDeltaTime);
        }
        while (distanceCovered <= 1);

        // Hands the countdown on to the next stage.
        if (nextZonWall)
        {
            nextZonWall.GetComponent<ChangeCircle>().StartTimeCount();
            ZoneWallMeshObject.SetActive(true);
            gameObject.SetActive(false);
        }
    }

    public void StartTimeCount()
    {
        StartCoroutine(TimeCount());
    }

    IEnumerator TimeCount()
    {
        ZoneWallMeshObject.SetActive(true);
        // Blue marks the running stage on the map, and the next stage's image is set to white.
        mapImage.color = Color.blue;
        // The final stage has no next wall to place and show.
        if (nextZonWall)
        {
            ChangeCircle nextWall_ChangeCircle = nextZonWall.GetComponent<ChangeCircle>();
            nextWall_ChangeCircle.ZoneWallMeshObject.SetActive(false);
            // Random.Range with ints excludes the upper bound, so any candidate can be picked. The
            // array must be non-empty whenever nextZonWall is set.
            nextZonWall.transform.position =
                    nextZonePosition[Random.Range(0, nextZonePosition.Length)].transform.position;
            nextWall_ChangeCircle.mapImage.color = Color.white;
            nextZonWall.SetActive(true);
        }
        do
        {
            timeBeforeShrinking--;

            // Seconds have two digits: 125 shows as "2 : 05".
            int remainingMin = timeBeforeShrinking / 60;
            int remainingSec = timeBeforeShrinking % 60;
            string remainingTime = remainingMin + " : " + remainingSec.ToString("00");

            UIController.instence.hudTimeText.text = remainingTime;
            yield return new WaitForSeconds(1 / timeSpeedForTimePassing);
        }
        while (timeBeforeShrinking >0);
        // Reporting the win does not stop the shrink that follows.
        if (winAfterTime)
        {
            Debug.Log("You have Survive The WAve");
            LevelsController.instence.checkIsLevelComplete(true);
        }
        ShirinkArea();
    }
}
