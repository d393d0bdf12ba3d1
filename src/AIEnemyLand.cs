/*
 * Steers a land enemy's NavMeshAgent toward the target held by AILook on the same object, chasing
 * inside a distance band and halting the body outside it.
 */
using UnityEngine;

public class AIEnemyLand : MonoBehaviour {
	private AILook EnemyTarget ;
	private Rigidbody body ;
	private NavMeshAgent agent;
	public float MaxCurrentDistanceToEnemy = 400 ;
	public float MinCurrentDistanceToEnemy = 150 ;

	// Use this for initialization
	void Start () {
		EnemyTarget = GetComponent<AILook>();
		agent = GetComponent<NavMeshAgent>();
		body = GetComponent<Rigidbody>();
	}
	
	// Update is called once per frame
	void Update () {  
		if(EnemyTarget.target){		//Synchro with AILook
			if(EnemyTarget.CurrentDistanceToEnemy <= EnemyTarget.DistanceToAttack||EnemyTarget.CurrentDistanceToEnemy <= MaxCurrentDistanceToEnemy){
				SetAgentDestination();
			}
				// Runs every frame a target exists, after any destination set above; with defaults
				// 150 and 400, a distance of 300 keeps chasing, while 100 or 500 resets the path
				// and freezes the body through drag.
				ClearPath();
		}
	}

	void SetAgentDestination(){
		agent.destination = EnemyTarget.target.transform.position;
	}

	void ClearPath(){
		if(EnemyTarget.CurrentDistanceToEnemy <= MinCurrentDistanceToEnemy || EnemyTarget.CurrentDistanceToEnemy > MaxCurrentDistanceToEnemy) {
			agent.ResetPath();
			body.drag = 1000; //use drag instead collider to stop
			body.angularDrag = 1000;
		}
	}
}
