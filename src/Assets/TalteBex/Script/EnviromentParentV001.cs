/*
 * Keeps camera-facing children in step. initialization gathers every EnvironmentDoV001 under this
 * object, prepares each one and aims them all at the camera, and keeps the awayActive ones in a
 * separate list so that LookAtAway re-aims only that subset. initialization must run before either
 * LookAt method, since both read the lists it creates.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnviromentParentV001 : MonoBehaviour
{
    private EnvironmentDoV001[] environmentDo;
    private List<EnvironmentDoV001> environmentDoAway;

    public void initialization()
    {
        environmentDo = GetComponentsInChildren<EnvironmentDoV001>();
        environmentDoAway = new List<EnvironmentDoV001>();
        for (int i = 0; i < environmentDo.Length; i++)
        {
            environmentDo[i].initialization();
            if (environmentDo[i].awayActive)
            {
                environmentDoAway.Add(environmentDo[i]);
            }
        }
        LookAt();
    }

    public void LookAt()
    {
        for (int i = 0; i < environmentDo.Length; i++)
        {
            environmentDo[i].LookAt();
        }
    }

    public void LookAtAway()
    {
        for (int i = 0; i < environmentDoAway.Count; i++)
        {
            environmentDoAway[i].LookAt();
        }
    }
}
