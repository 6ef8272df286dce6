/*
 * Each LateUpdate copies a target's position onto this object, after first searching Player-tagged
 * objects for one named "Player(Clone)Mine".
 */
using UnityEngine;

[System.Serializable]
public class FollowTransformSte : MonoBehaviour {
				
	public Transform targetTransform;
	Transform thisTransform ;
	
	
	
	public void Start(){
		thisTransform = transform;
	}
				
	//Called after all Updates are done
	public void LateUpdate () {
	
		// The frame that finds a target does not move this object; copying starts on the next
		// frame, and if several objects match, the last one found wins.
		if(!targetTransform){
			
			GameObject[] gos;
			gos = GameObject.FindGameObjectsWithTag("Player");
			for(int i= 0; i<gos.Length;i++){
				if(gos[i].name ==	"Player(Clone)Mine"){
					targetTransform = gos[i].transform;	
				}
			}
		}
		else
			thisTransform.position = targetTransform.position;
	}
				
}
