// Stand-in for Unity's UnityEngine.SceneManagement: the game only names the namespace (`using UnityEngine.SceneManagement;`) and calls nothing in it.
namespace UnityEngine.SceneManagement
{
	internal static class SceneManager { }
}
