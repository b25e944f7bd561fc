/*
 * Holds five inspector-assigned arrays of transforms, one array per scene.
 */
using UnityEngine;

public class MapLiberyV001 : MonoBehaviour {

    public Transform[] scene1, scene2, scene3, scene4, scene5;
}
