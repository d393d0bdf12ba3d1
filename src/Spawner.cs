/*
 * Creates ObjectSpawn at this position when fewer objects carry its tag than ObjectCount, the
 * cooldown has passed, and this spawner's slot in the parent SpawnerSystem's land or fly counters
 * is below its maximum; each spawn raises that counter by one.
 */
using UnityEngine;


public class Spawner : MonoBehaviour {

	public GameObject ObjectSpawn;
	private float timeSpawnTemp;
	[HideInInspector] public float ObjectCount;
	public float SpawnCooldown = 20f;
	public int PowerLevel;
	private string SpawnTag;
	private int lv;
	[HideInInspector] public int ThisLandMax;
	[HideInInspector] public int ThisFlyMax;
	[HideInInspector] public int SpawnerIndex;

	private GameObject SpawnSys;

	void Start () {
        if (PlayerPrefs.HasKey("LvlIndex"))
		    lv = PlayerPrefs.GetInt ("LvlIndex");

		if (GetComponent<Renderer>())
			GetComponent<Renderer> ().enabled = false;

		SpawnTag = ObjectSpawn.tag;

		SpawnSys=transform.parent.gameObject;

	}


	void Update () {

		if (!ObjectSpawn)
			return;
		
		GameObject[] CurrentEnemies = GameObject.FindGameObjectsWithTag(SpawnTag);
		
		// timeSpawnTemp starts at 0, so with the default 20 second cooldown the first spawn waits
		// until Time.time reaches 20.
		if (CurrentEnemies.Length < ObjectCount && Time.time>=timeSpawnTemp+SpawnCooldown) {

			// Only the "EnemyLand" and "EnemyFly" tags can spawn; any other tag never does.
			if (SpawnTag=="EnemyLand" && SpawnSys.GetComponent<SpawnerSystem>().LandCurrent[SpawnerIndex] < ThisLandMax)
				{
                    Instantiate(ObjectSpawn, transform.position, Quaternion.identity);
					timeSpawnTemp=Time.time;
					SpawnSys.GetComponent<SpawnerSystem>().LandCurrent[SpawnerIndex]+=1;				
				}

			if (SpawnTag=="EnemyFly" && SpawnSys.GetComponent<SpawnerSystem>().FlyCurrent[SpawnerIndex] < ThisFlyMax)
				{
                    Instantiate(ObjectSpawn, transform.position, Quaternion.identity);
					timeSpawnTemp=Time.time;
					SpawnSys.GetComponent<SpawnerSystem>().FlyCurrent[SpawnerIndex]+=1;
				}

		}
		
	}


}
