using UnityEngine;

/// <summary>
/// HP of a character of the older kit. Potions add to HP; once it falls to 0 or below, the
/// object's CharacterDie.OnDead runs, once.
/// </summary>
public class CharacterStatus : MonoBehaviour {

	public int HP = 100;
	private bool isDead;

	void Update () {
		if(HP <= 0 && !isDead)
		{
			isDead = true;
			CharacterDie characterDie = GetComponent<CharacterDie>();
			if(characterDie)
				characterDie.OnDead();
		}
	}
}
