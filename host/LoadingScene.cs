using UnityEngine;

// Scene 2: the loading screen waits its delay and opens SystemStageV001.nextscene.
public static class LoadingScene
{
	public static void Build()
	{
		DelayToScene delay = new GameObject("Loading").AddComponent<DelayToScene>();
		global::Build.Set(delay, "delay", 1.0f);
	}
}
