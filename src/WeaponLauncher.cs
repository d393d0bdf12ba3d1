using UnityEngine;

/// <summary>
/// A weapon of the player; its object's name is the weapon shown on the HUD.
/// </summary>
public class WeaponLauncher : MonoBehaviour {

	public int Ammo;
}
