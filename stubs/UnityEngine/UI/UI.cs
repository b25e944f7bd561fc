// Stand-in for Unity's UI components (Graphic, Image, Text, RawImage, Button): values held, nothing drawn.
using UnityEngine.Events;

namespace UnityEngine.UI
{
	[RequireComponent(typeof(RectTransform))]
	public class Graphic : MonoBehaviour
	{
		public Color color { get; set; } = Color.white;
		public RectTransform rectTransform => (RectTransform)transform;
	}

	public class Image : Graphic
	{
		public Sprite sprite { get; set; }
		public float fillAmount { get; set; } = 1;
	}

	public class Text : Graphic
	{
		public string text { get; set; } = "";
	}

	public class RawImage : Graphic
	{
		public Texture texture { get; set; }
	}

	[RequireComponent(typeof(RectTransform))]
	public class Button : MonoBehaviour
	{
		public bool interactable { get; set; } = true;
		/// <summary>
		/// onClick here is a plain UnityEvent with no setter, unlike Unity's Button, whose onClick
		/// is a settable ButtonClickedEvent.
		/// </summary>
		public UnityEvent onClick { get; } = new UnityEvent();
	}
}
