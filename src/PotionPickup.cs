/*
 * When a Player-tagged collider with CharacterStatus enters the trigger, adds 20 HP, spawns the
 * optional particle and sound, and destroys the parent object.
 */
using UnityEngine;

public class PotionPickup : MonoBehaviour {

	public GameObject ParticlePotion;
	public AudioClip SoundPickup;
	
	void OnTriggerEnter(Collider other) {
		if(other.tag=="Player")
		{
			if(other.gameObject.GetComponent<CharacterStatus>() )
			{
				other.gameObject.GetComponent<CharacterStatus>().HP+=20;
				if(ParticlePotion)
					Instantiate(ParticlePotion,transform.position,Quaternion.identity);

				if(SoundPickup)
					AudioSource.PlayClipAtPoint(SoundPickup,transform.position);

				// Destroys the parent, so the whole pickup goes and not just this trigger.
				Destroy(gameObject.transform.parent.gameObject);
			}
		}
	}


}
