/*
 * Shows loadScreen when a command other than the ad requests has been at the head of the
 * NetworkControllerV001 queue for over 1.5 seconds, and hides it once the queue is empty.
 */
using UnityEngine;
using TalteBex;

[RequireComponent (typeof (NetworkControllerV001))]
public class NetworkPreviewV001 : MonoBehaviour
{
    private const float longTime = 1.5f;
    public GameObject loadScreen;
    private NetworkControllerV001 networkController;
    private float timer;

    private void Start()
    {
        networkController = GetComponent<NetworkControllerV001>();
        timer = 0;
    }

    private void Update()
    {
        if (networkController.query.Count > 0)
        {
            // Ad commands neither advance nor reset the timer. It resets only when the queue
            // empties, so time adds up across back-to-back commands.
            if (!networkController.query[0].Equals("GetAdsRandom") && !networkController.query[0].Equals("IncrementAds"))
            {
                timer += Time.deltaTime;
                if (timer > longTime && !loadScreen.activeSelf)
                {
                    loadScreen.SetActive(true);
                }
            }
        }
        else
        {
            timer = 0;
            if (loadScreen.activeSelf)
            {
                loadScreen.SetActive(false);
            }
        }
    }
}
