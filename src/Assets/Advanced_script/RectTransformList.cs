/*
 * Two panel arrays, one per side; serializable, so Unity stores them.
 */
using UnityEngine;

[System.Serializable]
public class RectTransformList
{
  public RectTransform[] leftSide;
  public RectTransform[] rightSide;
}
