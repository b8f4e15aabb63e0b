using UnityEngine;

/// <summary>
/// The menu of the scene "Mainmenu", whose start panel is the menu. After GameManager2's Replay,
/// which sets isReStart, play starts at once with time running.
/// </summary>
public class Mainmenu : MonoBehaviour {

	public static bool isReStart;

	void Start () {
		if(isReStart)
		{
			isReStart = false;
			Time.timeScale = 1;
			FindObjectOfType<GameManager>().StartGame();
		}
	}
}
