/*
 * Holds only public references to stage-select buttons, line images, texts, sprites and colors,
 * and defines no methods for using them.
 */
using UnityEngine;
using UnityEngine.UI;

public class StageSelectLiberyV001 : MonoBehaviour
{
    public Button buttonTutorial;
    public Image lineTutorial;
    public Image[] line;
    public Color[] lineColor;
    public Sprite[] image;
    public Button[] button;
    public Text[] textButton;
    public Image[] imageButton;
    public Sprite[] imageActive;
    public Color[] colorActive;
    public Sprite imageClear;
}
