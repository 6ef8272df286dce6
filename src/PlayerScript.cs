using UnityEngine;

[System.Serializable]
public class PlayerScript : MonoBehaviour {
			
	public Brain brain;
	public GameObject[] gameObjects;
	public GameObject tempObject;
	public string npc = string.Empty;
	public bool canControl = true;
	public int multiplyerPush = 1;
	public int ragdolling;
			
	void OnTriggerEnter (Collider other)
	{
		// Walking into a character opens its dialog, unless one is already talking.
		if(other.gameObject.tag == "NPC" && npc == string.Empty){
			npc = other.gameObject.name;
			tempObject = other.gameObject;
			brain.setNPCText ();
		}
	}
			
	// ColliderExtra reports the first hit of a fall; the fall ends there, so it reports one hit.
	public void Collided ()
	{
		ragdolling = 2;
	}

}
