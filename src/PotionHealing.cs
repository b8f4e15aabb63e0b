/*
 * On start, adds HPheal to the parent's CharacterStatus HP if the parent has one, then destroys
 * this object three seconds later.
 */
using UnityEngine;

public class PotionHealing : MonoBehaviour {

	public int HPheal=10;

	// Use this for initialization
	void Start () {
		if(gameObject.transform.parent)
		{
			if(gameObject.transform.parent.gameObject.GetComponent<CharacterStatus>() )
			{
				gameObject.transform.parent.gameObject.GetComponent<CharacterStatus>().HP+=HPheal;
			}
		}
		Destroy(gameObject,3);
	}
}
