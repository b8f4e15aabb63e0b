using UnityEngine;

/// <summary>
/// What happens when a character's CharacterStatus runs out of HP. The base removes the dead
/// character; EnemyDie, EnemyBossDie and HeroDie add their own steps first.
/// </summary>
public class CharacterDie : MonoBehaviour {

	public virtual void OnDead()
	{
		Destroy(gameObject);
	}
}
