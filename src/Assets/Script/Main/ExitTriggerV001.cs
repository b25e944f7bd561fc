/*
 * Connection dialog actions: TryAgain hides the dialog once connectivity returns, and ExitGame
 * kills the process.
 */
using UnityEngine;
using System.Diagnostics;

public class ExitTriggerV001 : MonoBehaviour {

	public void TryAgain()
	{
		if(CheckInternetV001.Instance.CheckInternet())
		{
			gameObject.SetActive(false);
		}
	}
	
	public void ExitGame()
	{
    	Process.GetCurrentProcess().Kill();	
	}
}
