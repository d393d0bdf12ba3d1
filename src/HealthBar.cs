/*
 * Each frame sets ForegroundSprite's x scale to HP/MaxHP of the DamageManager on the same object,
 * e.g. 30 of 120 HP gives 0.25.
 */
using UnityEngine;

public class HealthBar : MonoBehaviour 
{
	public Transform ForegroundSprite;

	public Color MaxHealthColor = new Color(255/255f,63/255f,63/255f);

	public Color MinHealthColor = new Color(64/255f,137/255f,255/255f);

	private DamageManager _manager;

	void Start () 
	{
		_manager = GetComponent<DamageManager>();
	}
    
	public void Update()
	{		
		var percentages = ((float)_manager.HP / (float)_manager.MaxHP);

        ForegroundSprite.localScale = new Vector3(percentages, 1f, 1f);  
	}
}
