using UnityEngine;

/// <summary>
/// Holds item stats only; this class applies none of them itself.
/// </summary>
public class ItemInventory : MonoBehaviour {

	public int Damage;
	public int Defend;
	public float SpeedAttack=1;
	public int ItemEmbedSlotIndex;
	public AudioClip[] SoundHit = null;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
