using UnityEngine;

public class WeaponController : MonoBehaviour {

	public WeaponLauncher[] WeaponLists;
	public int CurrentWeapon;
	public GameObject CurrentCrossHair;
	public GameObject TargetLockedCrosshair;

	public void CurrentCrossHairHide(){
		CurrentCrossHair.SetActive(false);
	}

	public void HideTargetLockedCrosshair(){
		TargetLockedCrosshair.SetActive(false);
	}
}
