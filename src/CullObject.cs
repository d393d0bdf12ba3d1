/*
 * Shows this object's renderer only near the main camera's view, rechecked each frame.
 */
using UnityEngine;

public class CullObject : MonoBehaviour {
	private Renderer renderer;
	
	private Vector3 ViewPos;
	
	public float DistanceToBeCulled = 500.0f;
	
	private float xCull = 0.3f;
	private float yCull = 0.3f;

	// Use this for initialization
	void Start () {
		renderer = GetComponent<Renderer>();
		renderer.enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		ViewPos = Camera.main.WorldToViewportPoint(transform.position);
		Vector3 positionRelativeToCam = transform.position - Camera.main.transform.position;
		float dotToCam = Vector3.Dot(Camera.main.transform.forward,positionRelativeToCam);
		float distanceToCam = Vector3.Distance(transform.position,Camera.main.transform.position);

		// Viewport values run 0 to 1 on screen, so the 0.3 margin keeps x = 1.2 drawn but hides
		// 1.4; a negative dot means behind the camera.
		if( ViewPos.x < -xCull|| ViewPos.x > 1f+xCull 
		    || ViewPos.y > 1f+yCull || ViewPos.y < -yCull 
		    || dotToCam <0 || distanceToCam > DistanceToBeCulled){
			renderer.enabled = false;
		}else{
		   renderer.enabled = true;
		}
	}
}
