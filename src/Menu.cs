/*
 * Runs a title screen driven by menuStatus. At 0 it shows only artwork; after a one-second delay
 * it moves to 1, plays a sound, fades the music in and flashes a "Start !" prompt every 0.75
 * seconds. A full-screen tap or joystick button 7 or 0 moves it to 2, which shows "Loading...",
 * fades the music out, plays a sound and loads the "Map" scene. gameObjects needs at least three
 * entries with audio sources: the entries at 0 and 1 play sounds, and the one at 2 plays the
 * music.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Menu : MonoBehaviour {
				
	public	GUISkin skin;
	public 	GameObject[] gameObjects;
	
	private	float widthScale;
	private	float heightScale;
	
	private	int menuStatus;
	private	bool flash;
				
				// Use this for initialization
				void Awake() {
								// These scale factors are measured against a 480x320 layout, so a
								// 960x640 screen gives 2 for both.
								widthScale	= Screen.width/480.0f;
								heightScale	= Screen.height/320.0f;
				}
				
				IEnumerator Start () {
		
		// The font size of custom style 8 follows the screen height: 40 at 320 pixels high and 80
		// at 640.
		skin.customStyles[8].fontSize = (int) (40 * heightScale);
		yield return new WaitForSeconds(1);
		menuStatus=1;
		gameObjects[1].audio.Play ();
		StartCoroutine(vUp());
		StartCoroutine(Flash());
	
				}
				
				IEnumerator Flash () {
		while ( true ){		
			flash = true;
			yield return new WaitForSeconds (.75f);
			flash = false;
			yield return new WaitForSeconds (.75f);
		}
						}
				IEnumerator vUp () {
		// Raises volume 0.005 per frame up to 0.8, about 160 frames from silence, and stops once
		// loading starts, so vDown can fade the music out.
		while(gameObjects[2].audio.volume < .8f && menuStatus == 1){		
			gameObjects[2].audio.volume += 0.005f;
			yield return null;
		}					
	
				}
	
	
				IEnumerator vDown () {
		
		// The volume drops 0.005 per frame until it is at or below 0.01, so from 0.8 the fade
		// takes about 158 frames.
		while(gameObjects[2].audio.volume > .01f){		
			gameObjects[2].audio.volume -= 0.005f;	
			yield return null;
		}
	
				}

				IEnumerator loadLevel () {
		yield return new WaitForSeconds(1);
		gameObjects[0].audio.Play ();
		yield return new WaitForSeconds(1.5f);
		Application.LoadLevel("Map");
	
				}
	
				void OnGUI(){
		GUI.skin = skin;
		
		GUI.Box( new Rect( Screen.width/2 - 295 * heightScale , Screen.height/2 - 160 * heightScale , 590 * heightScale  , 320 * heightScale	), "", "bg11");
		GUI.Box( new Rect( -50	 * widthScale	, 25 * heightScale , 300 * heightScale , 300 * heightScale	), "", "star");
	
		GUI.Box( new Rect( 145 * widthScale , 90 * heightScale , 100 * heightScale , 100* heightScale ), "", "horsePose4");
		GUI.Box( new Rect( 210 * widthScale , 85 * heightScale , 150 * heightScale , 150 * heightScale ), "", "horsePose1");
		GUI.Box( new Rect( 0, 0 * heightScale , 200 * heightScale , 200 * heightScale ), "", "horsePose3");
		GUI.Box( new Rect( Screen.width - 185 * heightScale, 5 * heightScale , 180 * heightScale , 90 * heightScale ), "", "title");
		
		switch (menuStatus){
				    case 1:		
					// Setting the status to 2 at once makes this branch fire only once and also
					// ends vUp's loop.
					if( GUI.Button( new Rect( 0, 0 , 480 * widthScale , 320 * heightScale	), "", "blank6" ) || Input.GetKeyDown(KeyCode.JoystickButton7) || Input.GetKeyDown(KeyCode.JoystickButton0) ){
						audio.Play ();
						menuStatus=2;
						StartCoroutine(vDown());
						StartCoroutine(loadLevel());
					}
					break;
				    case 2:
					GUI.Label(new Rect( Screen.width - 185 * heightScale, 200 * heightScale , 180 * heightScale , 40 * heightScale	), "Loading...", "textwhite8");					
					break;			
			}
						
		
				if (flash  && menuStatus == 1)
					GUI.Label(new Rect( Screen.width - 185 * heightScale, 200 * heightScale , 180 * heightScale , 40 * heightScale	), "Start !", "textwhite8");
	
				}
}
