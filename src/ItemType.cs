/*
 * Classifies an item as a weapon or as something edible.
 */
using UnityEngine;


	public enum ItemType
	{
		Weapon,
		Edible
	}
