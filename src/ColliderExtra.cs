/*
 * Passes collisions on to the player script, but only while its ragdolling field equals 1 and only
 * when the other object's name is outside a fixed list of body-part and holder names.
 */
using UnityEngine;

[System.Serializable]
public class ColliderExtra : MonoBehaviour {
			
	public PlayerScript playerScript;
			
	public void OnCollisionEnter (Collision  other)
	{
		if(playerScript.ragdolling==	1){
			// Names are compared exactly, so any renamed or unlisted part counts as a hit.
			if(other.gameObject.name !=	"leghindlower_R" && other.gameObject.name != "leghindlower_L"	&& other.gameObject.name != "leghindupper_R" && other.gameObject.name !=	"leghindupper_L"
				&& other.gameObject.name !=	"spinemid" && other.gameObject.name	!= "head" &&	other.gameObject.name != "legforelower_R" && other.gameObject.name != "legforelower_L"
				&& other.gameObject.name !=	"legforeupper_R" && other.gameObject.name !=	"legforeupper_L"
				&& other.gameObject.name !=	"PlayerHolder" && other.gameObject.name !=	"neckbase"		
				){
				playerScript.Collided ();
			}	
		}
	}

}
