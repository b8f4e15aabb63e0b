/*
 * Snaps a horizontal ScrollRect of gun slots to one slot per drag and tells the hero controller
 * which gun is selected. The next and previous buttons step through the same slots and wrap
 * around. Drags are ignored while HeroController.isDuringFire is set.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class ScrollbarController : MonoBehaviour, IEndDragHandler, IBeginDragHandler {
	[SerializeField] private HeroController heroController;
	[SerializeField] private int numberChild;
	private ScrollRect scroll;
	private float valueOfScrollBar;
	private float size_per_child;
	private float half_size_per_child;
	// Use this for initialization
	void Start () {
		scroll = this.GetComponent<ScrollRect>();
		// Slots sit at multiples of this step within the 0..1 scroll range; with 3 slots the step
		// is 0.5. numberChild must be at least 2.
		size_per_child = 1.0f / (numberChild - 1);
		half_size_per_child = size_per_child / 2.0f;
	}

	// Update is called once per frame
	void Update () {
		
	}
	public void OnBeginDrag(PointerEventData eventData)
	{
		if (!HeroController.isDuringFire) {
			// SetValueScroll measures the drag against this start position.
			valueOfScrollBar = scroll.horizontalNormalizedPosition;
		}
	}
	public void OnEndDrag(PointerEventData eventData)
	{
		if (!HeroController.isDuringFire) {
			SetValueScroll ();
		}
	}
	public void SetValueScroll()
	{
		// A drag of a full slot or more snaps to the nearest slot, and a shorter one still moves
		// one slot in the drag direction. For example, with 3 slots, a drag from 0 that ends at
		// 0.2 lands on 0.5, which is gun 1.
		if (Mathf.Abs(valueOfScrollBar - scroll.horizontalNormalizedPosition) >= size_per_child) {
			scroll.horizontalNormalizedPosition = Mathf.Clamp(Mathf.RoundToInt (scroll.horizontalNormalizedPosition / size_per_child) * size_per_child , 0 , 1);
		} else {
			
			valueOfScrollBar = valueOfScrollBar + size_per_child * Mathf.Sign(scroll.horizontalNormalizedPosition - valueOfScrollBar);
			scroll.horizontalNormalizedPosition = Mathf.Clamp(Mathf.RoundToInt (valueOfScrollBar / size_per_child) * size_per_child , 0 , 1);
		}
		heroController.ChangeGun(Mathf.RoundToInt(scroll.horizontalNormalizedPosition / size_per_child));
	}
	public void ClickNext()
	{
		int result = heroController.indexCurrentGun + 1;
		// Wraps past the last slot; with 3 slots, gun 2 goes to 0.
		result = result % numberChild;
		scroll.horizontalNormalizedPosition = result * size_per_child;
		heroController.ChangeGun (result);
	}
	public void ClickPre()
	{
		int result = heroController.indexCurrentGun - 1;
		// Adding numberChild keeps the remainder non-negative; with 3 slots, gun 0 goes to 2.
		result = (result + numberChild) % numberChild;
		scroll.horizontalNormalizedPosition = result * size_per_child;
		heroController.ChangeGun(result);
	}
}
