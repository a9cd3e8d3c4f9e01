/*
 * Component whose Start, Update and Clicked methods have empty bodies.
 */
using GooglePlayGames;
using UnityEngine;
using UnityEngine.SocialPlatforms;

public class ShowLeaderBoard : MonoBehaviour
{
    void Start()
    {
    }

    void Update()
    {
    }

    void Clicked()
    {
    }
}
