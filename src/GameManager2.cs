/*
 * Keeps the score and play state, scales the on-screen panels and GUI to the screen, and draws
 * either the score display or the game-over screen. Start sets the scale factors that Scaling and
 * OnGUI read. GameEvent("endgame") freezes time and switches OnGUI to game over, which shows one
 * ad and offers replay or more games. The attack methods set fire flags on the player's
 * controller.
 */
using UnityEngine;
using System;
using CodX.VJoy;

public class GameManager2 : MonoBehaviour {

	public GUISkin Skin;
	public Texture2D IconZombie;
	public VirtualJoystick joy;
	[NonSerialized]
	public int Score=0;
	[NonSerialized]
	public bool Playing;

	public GameObject panelCamera;
	public GameObject panelControls;

	public static float scaleX=1;
	public static float scaleY=1;

	public bool isShowAd;
	
	// Use this for initialization
	void Start () {
		isShowAd = false;
		// These factors are relative to a 960x640 layout; at 1920x1080, scaleX is 2 and scaleY is
		// 1.6875.
		scaleX = Screen.width/960f;
		scaleY = Screen.height/640f;
		Scaling();
		Playing=true;
	}

	void Scaling()
	{
		Vector3 scalet = panelCamera.transform.localScale;
		// Both panels use scaleY on x and y, so they grow evenly with screen height.
		panelCamera.transform.localScale = new Vector3 (scalet.x * scaleY, scalet.y * scaleY, scalet.z);
		scalet = panelControls.transform.localScale;
		panelControls.transform.localScale = new Vector3 (scalet.x * scaleY, scalet.y * scaleY, scalet.z);
	}
	
	// Update is called once per frame
	void Update () {
	}

	public void GameEvent(string message)
	{
		switch(message)
		{
		case "endgame":
			Time.timeScale=0;
			Playing=false;
			break;
		}
	}
	
	void OnGUI(){
		
		if(Skin!=null){
			GUI.skin = Skin;
		}
		
		if(Playing){

			// Width and height both use scaleY, so the icon stays square.
			GUI.DrawTexture(new Rect(20*scaleX,20*scaleY,64*scaleY,64*scaleY),IconZombie);
			GUI.skin.label.normal.textColor = Color.white;
			GUI.skin.label.fontSize = (int)(35f*scaleY);
			GUI.skin.label.alignment = TextAnchor.MiddleLeft;
			GUI.Label(new Rect(105f*scaleX,20f*scaleY,200f*scaleY,64f*scaleY),Score.ToString());
		
		}else{
			if(!isShowAd)
			{
				isShowAd = true;
				ShowAdApplovin();
			}
			
			GUI.skin.label.fontSize = (int)(25f*scaleY);

			GUI.skin.label.normal.textColor = Color.white;

			GUI.skin.label.alignment = TextAnchor.MiddleCenter;
			
			GUI.Label(new Rect(Screen.width/2-80f*scaleX,Screen.height/2-110f*scaleY,160f*scaleY,100f*scaleY), string.Empty,"GameOver");
			Screen.lockCursor=false;
			if(GUI.Button(new Rect(Screen.width/2-80f*scaleX,(Screen.height/2),160f*scaleX,60f*scaleY),string.Empty,"Replay")){
				// Sets the static restart flag on Mainmenu before that scene loads.
				Mainmenu.isReStart=true;
				Application.LoadLevel("Mainmenu");
            }

			if(GUI.Button(new Rect(Screen.width/2-100f*scaleX,Screen.height/2+65f*scaleY,200f*scaleX,60f*scaleY),string.Empty,"MoreGames")){
                ShowMoreApps();
			}
		}
		
	}
    
    private void ShowAdApplovin()
    {
		MasterCenter_IOS.Instance.ShowAppLovinInterstitial ();
    }

    private void ShowAdCB()
    {
    }
    private void ShowMoreApps()
    {
		MasterCenter_IOS.Instance.ShowMoreGames ();
    }

	public void onAttackClick(){
		var character =  FindObjectOfType<PlayerCharacterController>();
		if(character){
			
			character.onFire=true;
		}
	}
	
	public void onSpecialAttackClick(){
		var character =  FindObjectOfType<PlayerCharacterController>();
		if(character){
			
			character.onFire1=true;
		}
	}
}
