using UnityEngine;
using System.Collections;

public class BonusSupply : MonoBehaviour {

	public GameObject[] supply;
	public int Radius;				//Maximum distance to Tank Player
	public int MaxCount ;			//Final Spawn
	public float YPosition;			//Spawn Position
	public float DelaySpawn;		//Wait for spawn first item
	public float TimeStep;
	private Transform tankPlayer;
	private int countSpawn = 1;		//Count Spawn

	// Use this for initialization
	void Start () {
		// InitSupply waits DelaySpawn before touching tankPlayer, so tankPlayer is set on the next
		// line in time.
		StartCoroutine("InitSupply");
		tankPlayer = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
	}

	//  Initial Supply
	IEnumerator InitSupply(){
			yield return new WaitForSeconds(DelaySpawn);
				for(int i = 1 ; i <= MaxCount ; i++){
					// Integer Random.Range excludes the max, so x and z offsets fall in -Radius to
					// Radius-1. YPosition is added to the player's height.
					Instantiate(supply[Random.Range(0,supply.GetLength(0))],
					            tankPlayer.position + new Vector3(Random.Range(-Radius,Radius),YPosition,Random.Range(-Radius,Radius)),
					            Quaternion.identity);
					yield return new WaitForSeconds(TimeStep);
				}
	}
}
