/*
 * Component that only holds a reference to the GameObject placed in this slot.
 */
using UnityEngine;

public class ItemEmbedSlot : MonoBehaviour {
	
	public GameObject Item;

}
