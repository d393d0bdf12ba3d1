using UnityEngine;

/// <summary>
/// Finds the player and keeps the distance to it up to date every frame.
/// </summary>
public class AILook : MonoBehaviour {

	public GameObject target;
	public float DistanceToAttack = 300;
	[HideInInspector] public float CurrentDistanceToEnemy;

	void Update () {
		if(!target){
			target = GameObject.FindGameObjectWithTag("Player");
		}
		if(target){
			CurrentDistanceToEnemy = Vector3.Distance(transform.position, target.transform.position);
		}
	}
}
