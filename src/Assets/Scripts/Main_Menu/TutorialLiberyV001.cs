/*
 * Tutorial backgrounds, texts and icons indexed by step.
 */
using UnityEngine;

public class TutorialLiberyV001 : MonoBehaviour
{
    public Sprite[] bg;
    public string[] description;
    public Sprite[] icon;
}
