/*
 * Holds an inspector-assigned array of SpawnStruct entries on a scene object.
 */
using UnityEngine;

public class SpawnLiberyV001 : MonoBehaviour {
	public SpawnStruct[] spawnStruct;
}
