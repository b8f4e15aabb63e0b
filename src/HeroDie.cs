/*
 * When the hero dies, it tells GameManager2 to end the game and then runs the base death handling.
 */
using UnityEngine;

public class HeroDie : CharacterDie {

	public override void OnDead()
	{

		GameManager2 gameManager =  FindObjectOfType<GameManager2>() ;
		if(gameManager)
		{
			gameManager.GameEvent("endgame");
		}

		base.OnDead();
	}
}
