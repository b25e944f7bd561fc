/*
 * Shows one submenu at a time: ToSubMenu deactivates every active entry, then activates the one at
 * index to. Initialization opens the serialized currentSub, which ToSubMenu never updates.
 */
using UnityEngine;

public class Mainmenu_Submenu : MonoBehaviour
{
  [SerializeField]
  private int currentSub;
  [SerializeField]
  private GameObject[] submenu;

  private void CloseAll()
  {
    for (int i = 0; i < submenu.Length; i++)
    {
      if (submenu[i].activeSelf)
      {
        submenu[i].SetActive(false);
      }
    }
  }

  public void Initialization()
  {
    ToSubMenu(currentSub);
  }

  public void ToSubMenu(int to)
  {
    CloseAll();
    submenu[to].SetActive(true);
  }
}
