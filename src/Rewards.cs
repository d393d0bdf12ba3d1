using UnityEngine;

public class Rewards : MonoBehaviour {
	public GameObject[] TankDead;	//Array tank wreckage
	[Range(0,100)]
	public int DropRate = 40;	//40% drop tank wreckage
	

	//Spawn tank wreckage
	public void Spawn(){
		int randomNumber = Random.Range(0,100);
		// Random.Range(0,100) gives 0 to 99, so DropRate 40 passes on 40 values.
		if(randomNumber < DropRate){
		Instantiate(TankDead[Random.Range(0,TankDead.GetLength(0))],transform.position,Quaternion.identity);
		}
	}
}
