/*
 * Loads the scene index held in SystemStageV001.nextscene asynchronously, after a serialized delay
 * in seconds.
 */
using UnityEngine;
using System.Collections;

public class DelayToScene : MonoBehaviour
{
    private int scene;
    [SerializeField]
    private float delay;

	private void Start ()
	{
        // WaitForSeconds uses scaled time, so a timeScale of 0 left over from the previous scene
        // would stall the wait.
        Time.timeScale = 1;
        scene = SystemStageV001.nextscene;
        StartCoroutine(ToScene(scene));
	}

    private IEnumerator ToScene(int scene)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevelAsync(scene);
    }
}
