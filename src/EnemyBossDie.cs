/*
 * When the boss dies, it may spawn one random drop that is thrown back and up and removed after
 * five seconds. It then adds this enemy's score to the scene's GameManager2 and runs the base
 * death handling.
 */
using UnityEngine;

public class EnemyBossDie : CharacterDie {

	public GameObject[] ItemDropAfterDead;
	public int score=1;

	public override void OnDead()
	{	
		DropItem ();

		GameManager2 gameManager =  FindObjectOfType<GameManager2>() ;
		if(gameManager)
		{
			gameManager.Score += score;
		}

		base.OnDead();
	}

	private void DropItem()
	{
		if(ItemDropAfterDead.Length>0) 
		{
			// Integer Range excludes the maximum, so three entries give index 0, 1 or 2, and a
			// null entry drops nothing.
			int index =  UnityEngine.Random.Range(0,ItemDropAfterDead.Length);
			if(ItemDropAfterDead[index]!=null)
			{
				GameObject obj = Instantiate(ItemDropAfterDead[index],gameObject.transform.position+Vector3.up*2f,gameObject.transform.rotation);
				if(obj.GetComponent<Rigidbody>())
				{
					obj.GetComponent<Rigidbody>().AddForce((-transform.forward+Vector3.up)*100f);
					obj.GetComponent<Rigidbody>().AddTorque((-transform.forward+Vector3.up)*100f);
				}

				Destroy(obj,5f);
			}
		}
	}
}
