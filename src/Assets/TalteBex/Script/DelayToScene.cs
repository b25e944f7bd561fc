using UnityEngine;
using System.Collections;

public class DelayToScene : MonoBehaviour
{
    private int stage;
    [SerializeField]
    private float delay;

	private void Start ()
	{
        Time.timeScale = 1;
        stage = SystemStageV001.nextscene;
        StartCoroutine(ToStage(stage));
	}

    private IEnumerator ToStage(int _stage)
    {
        yield return new WaitForSeconds(delay);
        Application.LoadLevelAsync(_stage);
    }
}
