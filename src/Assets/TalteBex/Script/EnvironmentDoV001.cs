/*
 * Turns an object to face the camera: initialization caches the main camera, and LookAt points
 * this transform's forward axis at it, so initialization must run first.
 */
using UnityEngine;

public class EnvironmentDoV001 : MonoBehaviour
{
    public bool awayActive;
    private Transform thisTransform;
    private Transform target;

    public void initialization()
    {
        thisTransform = GetComponent<Transform>();
        target = Camera.main.transform;
    }

    public void LookAt()
    {
        thisTransform.LookAt(target);
    }
}
