using UnityEngine;
using System.Diagnostics;

public class ExitTriggerV001 : MonoBehaviour {

	public void TryAgain()
	{
		bool checkInternet = CheckInternetV001.Instance.CheckInternet();
		if(checkInternet)
		{
			gameObject.SetActive(false);
		}
	}
	
	public void ExitGame()
	{
    	Process.GetCurrentProcess().Kill();	
	}
}
