/*
 * Keeps a health bar turned toward the main camera above RadarObject, scaled in proportion to
 * camera distance, and shrinks HealthFront along x to the HP/MaxHP fraction of a parent
 * DamageManager.
 */
using UnityEngine;

public class EnemyHealthBar : MonoBehaviour 
{

	public float scale = 0.1f;

	public float YOffset;

	private Vector3 originScale; 

	private Vector3 HealthFrontOrigin;

	private float CurrentDistanceToCamera; 

	public Transform RadarObject;

	public Transform HealthFront;

	private DamageManager manager;
	
	void Start () 
	{
		originScale = transform.localScale;

		manager = GetComponentInParent<DamageManager>();

		HealthFrontOrigin = HealthFront.transform.localScale;
	}

	void Update () 
	{        
		
        CurrentDistanceToCamera = Vector3.Distance( transform.position, Camera.main.transform.position );
		
		transform.LookAt (Camera.main.transform);
		
		// At distance 20 with scale 0.1, the bar becomes twice its original size.
		transform.localScale = originScale * CurrentDistanceToCamera * scale;
		
		Vector3 realposition = RadarObject.transform.position;
		
		// The vertical offset also grows with distance, so the gap above the object keeps a
		// similar size on screen.
		transform.position = new Vector3(realposition.x, realposition.y + YOffset * CurrentDistanceToCamera, realposition.z);

		GetHealth();
	}

	void GetHealth()
	{
		var percent = (float)manager.HP / (float)manager.MaxHP;
		
		HealthFront.localScale = new Vector3 (percent * HealthFrontOrigin.x, HealthFrontOrigin.y, HealthFrontOrigin.z);
	}
}
