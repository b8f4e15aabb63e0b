/*
 * Turns a touch on a UI image into a direction on the XZ plane, capped at length 1, and moves the
 * child knob image to match. inputDirection goes back to zero when the touch lifts.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class JoystickLeft : MonoBehaviour, IDragHandler, IPointerUpHandler, IPointerDownHandler
{
	private Image bgImage;
	private Image joystickImage;

	public Vector3 inputDirection { set; get; }

	void Start()
	{
		bgImage = GetComponent<Image>();
		// The first child of this object must carry the knob Image.
		joystickImage = transform.GetChild(0).GetComponent<Image>();
		inputDirection = Vector3.zero;
	}

	public void OnDrag(PointerEventData ped)
	{
		Vector2 pos = Vector2.zero;
		if(RectTransformUtility.ScreenPointToLocalPointInRectangle(bgImage.rectTransform, ped.position, ped.pressEventCamera, out pos))
		{
			// The local point is divided by the background size and then doubled. For example, a
			// touch a quarter of the width right of the pivot gives x of 0.5.
			pos.x = (pos.x/bgImage.rectTransform.sizeDelta.x);
			pos.y = (pos.y/bgImage.rectTransform.sizeDelta.y);

			float x = (pos.x * 2);
			float z = (pos.y * 2);
			
			inputDirection = new Vector3(x, 0, z);
			// Directions longer than 1 are normalized, so a diagonal drag past the edge still
			// gives length 1.
			inputDirection = (inputDirection.magnitude > 1) ? inputDirection.normalized : inputDirection;
			
			//Move Joystick Image
			joystickImage.rectTransform.anchoredPosition = new Vector3(inputDirection.x * (bgImage.rectTransform.sizeDelta.x / 3), inputDirection.z * (bgImage.rectTransform.sizeDelta.y / 3));
		}
	}

	public void OnPointerDown(PointerEventData ped)
	{
		// A press is treated as a drag, so a tap alone sets a direction.
		OnDrag(ped);
	}
	
	public void OnPointerUp(PointerEventData ped)
	{
		inputDirection = Vector3.zero;
		joystickImage.rectTransform.anchoredPosition = Vector3.zero;
	}

}
