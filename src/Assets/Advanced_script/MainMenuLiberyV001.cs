/*
 * Holds the per-screen slide groups and the fade overlay that the menu controller animates.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuLiberyV001 : MonoBehaviour
{
  public RectTransformList[] menuIndexList;
  public Image fadeBG;
}
