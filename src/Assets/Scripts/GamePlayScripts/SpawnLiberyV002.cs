/*
 * Holds three inspector-assigned SpawnData arrays, named spawn, endless and tutorial.
 */
using UnityEngine;

public class SpawnLiberyV002 : MonoBehaviour
{
    public SpawnData[] spawnData;
    public SpawnData[] endlessData;
    public SpawnData[] tutorialData;
}
