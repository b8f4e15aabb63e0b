/*
 * Plain data pair of Index and Num, both set to zero by the constructor.
 */
using UnityEngine;

public class ItemSlot  {
	public int Index;
	public int Num;
	public ItemSlot()
	{
		Index = 0;
		Num = 0;
	}
}
