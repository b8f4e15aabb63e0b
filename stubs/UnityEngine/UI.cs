// Stand-in for the Unity engine's UI, event and scene modules (UnityEngine.UI,
// UnityEngine.EventSystems, UnityEngine.SceneManagement): the members that the game's scripts call.
namespace UnityEngine
{
	public static class RectTransformUtility
	{
		/// <summary>The point's offset from the rectangle's position.</summary>
		public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
		{
			Vector3 p = rect.position;
			// Unity maps the point through the camera into the rectangle's rotated, scaled local
			// space and returns false when the point misses the rectangle's plane; this stub
			// ignores cam, takes a plain offset from rect.position and always returns true.
			localPoint = new Vector2(screenPoint.x - p.x, screenPoint.y - p.y);
			return true;
		}
	}
}

namespace UnityEngine.UI
{
	public class Graphic : Behaviour
	{
		public Color color = Color.white;
		public RectTransform rectTransform => transform as RectTransform;
	}
	public class Text : Graphic
	{
		public string text = "";
	}
	public class Image : Graphic { }
	public class Slider : Behaviour
	{
		float current;
		/// <summary>
		/// Unity's Slider clamps between its minValue and maxValue and raises onValueChanged; this
		/// stub has no range fields, always clamps to 0 to 1 and raises no event.
		/// </summary>
		public float value { get => current; set => current = Mathf.Clamp01(value); }
	}
	public class ScrollRect : Behaviour
	{
		public float horizontalNormalizedPosition { get; set; }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public Vector2 position { get; set; }
		public Camera pressEventCamera { get; set; }
	}
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
	}
}
