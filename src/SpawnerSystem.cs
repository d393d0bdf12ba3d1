/*
 * Once in Awake, reads the saved level index and places copies of each land and fly spawner prefab
 * at randomly picked start positions, parented under this object. Per-prefab limits come from sine
 * curves of the level combined with each prefab's PowerLevel. Every copy's Spawner gets the shared
 * object count, its prefab index and its own maximum. LandCurrent and FlyCurrent are only sized
 * here and stay at zero.
 */
using UnityEngine;

public class SpawnerSystem : MonoBehaviour {

    public GameObject[] LandSpawners;
    public GameObject[] FlySpawners;

    public Transform[] LandStartPositions;
    public Transform[] FlyStartPositions;

    int[] LandSpawnerMaxCount;
    int[] FlySpawnerMaxCount;

    [HideInInspector]
    public int LandMaxCount;
    [HideInInspector]
    public int FlyMaxCount;
    [HideInInspector]
    public int[] LandMax;
    [HideInInspector]
    public int[] LandCurrent;

    [HideInInspector]
    public int[] FlyMax;
    [HideInInspector]
    public int[] FlyCurrent;

    int lvl;
    //Current Level


    int LandposNumber;
    int FlyposNumber;


    int[] LandPowerLevel;

    int[] FlyPowerLevel;


    void Awake() {

        // With no saved key, lvl stays 0, so all the formulas below use level 0.
        if (PlayerPrefs.HasKey("LvlIndex")) {
            lvl = PlayerPrefs.GetInt("LvlIndex");
        }

        //Set Arrays

        //Land

        LandSpawnerMaxCount = new int[LandSpawners.Length];

        LandPowerLevel = new int[LandSpawners.Length];

        LandCurrent = new int[LandSpawners.Length];

        LandMax = new int[LandSpawners.Length];


        //Fly

        FlySpawnerMaxCount = new int[FlySpawners.Length];

        FlyPowerLevel = new int[FlySpawners.Length];

        FlyCurrent = new int[FlySpawners.Length];

        FlyMax = new int[FlySpawners.Length];


        //Sinusoidal Movements Based On Level

        LandMaxCount = Mathf.RoundToInt(4 + 2 * Mathf.Sin(Mathf.PI / 6 * lvl));


        //Set Fly Max
        FlyMaxCount = Mathf.RoundToInt(3 + Mathf.Sin(Mathf.PI / 4 * lvl + Mathf.PI / 3));



        LandposNumber = LandStartPositions.Length;

        FlyposNumber = FlyStartPositions.Length;


        //For Land///
        for (int i = 0; i < LandSpawners.Length; i++) {

            LandPowerLevel[i] = LandSpawners[i].GetComponent<Spawner>().PowerLevel;

            // The first term is integer division and is truncated before the float terms are
            // added. For example, with 3 prefabs, PowerLevel 1 and lvl 0: 3/2 = 1, the sine term
            // is 0 and lvl adds 0, so the max is 1.
            LandMax[i] = Mathf.CeilToInt(LandPowerLevel.Length / (LandPowerLevel[i] + 1) + 2 * Mathf.Abs(Mathf.Sin(Mathf.PI * lvl / 6)) + lvl);

            // For example, with 5 positions, PowerLevel 0 and lvl 0: 5/2 = 2 by integer division,
            // plus sin(PI/2) * 2 / 1 = 2, which gives 4 copies.
            LandSpawnerMaxCount[i] = Mathf.CeilToInt((LandposNumber) / (LandPowerLevel[i] + 2) + Mathf.Sin(Mathf.PI * (lvl + 1) / (LandPowerLevel[i] + 2)) * 2 / (LandPowerLevel[i] / 0.75f + 1));


            // The clamp keeps the copy count between 1 and the number of start positions.
            if (LandSpawnerMaxCount[i] < 1) {

                LandSpawnerMaxCount[i] = 1;

            }

            else if (LandSpawnerMaxCount[i] > LandStartPositions.Length) {

                LandSpawnerMaxCount[i] = LandStartPositions.Length;

            }




            for (int j = 0; j < LandSpawnerMaxCount[i]; j++) {

                // Random.Range with ints excludes the upper bound, so the index is always valid
                // when the array is non-empty. Positions are drawn with repetition, so two copies
                // can share a spot.
                GameObject spawner = Instantiate(LandSpawners[i], LandStartPositions[Random.Range(0, LandStartPositions.Length)].position, Quaternion.identity) as GameObject;
                spawner.transform.SetParent(transform);
                spawner.GetComponent<Spawner>().ObjectCount = LandMaxCount;
                spawner.GetComponent<Spawner>().SpawnerIndex = i;

                spawner.GetComponent<Spawner>().ThisLandMax = LandMax[i];

            }

        }



        ///For fly///
        for (int i = 0; i < FlySpawners.Length; i++) {

            FlyPowerLevel[i] = FlySpawners[i].GetComponent<Spawner>().PowerLevel;

            // This matches the land formula except that the sine amplitude here is 3.
            FlyMax[i] = Mathf.CeilToInt(FlyPowerLevel.Length / (FlyPowerLevel[i] + 1) + 3 * Mathf.Abs(Mathf.Sin(Mathf.PI * lvl / 6)) + lvl);

            FlySpawnerMaxCount[i] = Mathf.CeilToInt((FlyposNumber) / (FlyPowerLevel[i] + 2) + Mathf.Sin(Mathf.PI * (lvl + 1) / (FlyPowerLevel[i] + 2)) * 2 / (FlyPowerLevel[i] / 0.75f + 1));


            // This uses the same 1-to-position-count clamp as the land loop.
            if (FlySpawnerMaxCount[i] < 1) {

                FlySpawnerMaxCount[i] = 1;

            }

            else if (FlySpawnerMaxCount[i] > FlyStartPositions.Length) {

                FlySpawnerMaxCount[i] = FlyStartPositions.Length;

            }




            for (int j = 0; j < FlySpawnerMaxCount[i]; j++) {

                GameObject spawner = Instantiate(FlySpawners[i], FlyStartPositions[Random.Range(0, FlyStartPositions.Length)].position, Quaternion.identity) as GameObject;
                spawner.transform.SetParent(transform);

                spawner.GetComponent<Spawner>().ObjectCount = FlyMaxCount;
                spawner.GetComponent<Spawner>().SpawnerIndex = i;

                spawner.GetComponent<Spawner>().ThisFlyMax = FlyMax[i];

            }

        }
    }

}
