/*
 * When an enemy dies, it drops one random item as the boss does and adds score to the scene's
 * GameManager2. It then reports a kill event to any PlayerQuestManager and runs the base
 * CharacterDie handling.
 */
using UnityEngine;

public class EnemyDie : CharacterDie {

	public GameObject[] ItemDropAfterDead;
	public int score = 1;

	public override void OnDead()
	{	
		if(ItemDropAfterDead.Length>0) 
		{
			int index =  UnityEngine.Random.Range(0,ItemDropAfterDead.Length);
			if(ItemDropAfterDead[index]!=null)
			{
				GameObject obj = Instantiate(ItemDropAfterDead[index],gameObject.transform.position+Vector3.up*2f,gameObject.transform.rotation);
				if(obj.GetComponent<Rigidbody>())
				{
					// Pushes the drop backward from the enemy's facing and upward, and spins it
					// about that same direction.
					obj.GetComponent<Rigidbody>().AddForce((-transform.forward+Vector3.up)*100f);
					obj.GetComponent<Rigidbody>().AddTorque((-transform.forward+Vector3.up)*100f);
				}

				Destroy(obj,5f);
			}
		}

		GameManager2 gameManager =  FindObjectOfType<GameManager2>() ;
		if(gameManager)
		{
			gameManager.Score += score;
		}
		
		PlayerQuestManager questManager = FindObjectOfType<PlayerQuestManager>();
		if(questManager)
			questManager.ReadEventMessage("zombie1killed");

		base.OnDead();
	}

}
