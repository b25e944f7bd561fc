/*
 * Both Unity callbacks are empty, so the component adds no behaviour.
 */
using UnityEngine;

public class ShieldScriptV001 : MonoBehaviour
{

	void Start ()
    {
	
	}
	
	void Update ()
    {
	
	}
}
