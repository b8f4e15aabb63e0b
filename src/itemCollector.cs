/*
 * Bundles one item's prefab, drop prefab, price, type, name, description and icon.
 */
using UnityEngine;

public struct ItemCollector{
	public GameObject ItemPrefab;
	public GameObject ItemPrefabDrop;
	public int Price;
	public ItemType ItemType;
	public string Name;
	public string Description;
	public Texture2D Icon;

}
