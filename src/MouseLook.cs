/*
 * Rotates this object each frame from two CFInput axes, in one of three modes chosen by axes, and
 * locks the cursor when LockMouseOnScreen is set. Start restores the slider from the
 * "SensitiveValue" preference, and both Adjust methods set a sensitivity and save the slider's
 * current value back under that key.
 */
using UnityEngine;
using UnityEngine.UI;

[AddComponentMenu("Camera-Control/Mouse Look")]
public class MouseLook : MonoBehaviour {

    public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
    public RotationAxes axes = RotationAxes.MouseXAndY;
    public float sensitivityX = 0.5F;
    public float sensitivityY = 1;
    public float minimumX = -10F;
    public float maximumX = 30F;
    public float minimumY = -60F;
    public float maximumY = 60F;
    private float rotationY = 0F;
    private float rotationX = 0F;
    public Slider SensitiveSlider;
    public bool LockMouseOnScreen = true;
	
	
	private void Start () {
        if (!PlayerPrefs.HasKey("SensitiveValue"))
            SensitiveSlider.value = 1f;
        else
            SensitiveSlider.value = PlayerPrefs.GetFloat("SensitiveValue");

		rotationY = 0F;
		rotationX = 0F;
		
		// Freezing rigidbody rotation stops physics from turning the object against the angles
		// written in Update.
		if (rigidbody){
			rigidbody.freezeRotation = true;
		}
	}

    private void Update() {

        Screen.lockCursor = LockMouseOnScreen;

        if (axes == RotationAxes.MouseXAndY) {
            // Read the mouse input axis
            rotationX = transform.localEulerAngles.y + CFInput.GetAxis("HorizontalRotate") * sensitivityX;
            rotationY += CFInput.GetAxis("VerticalRotate") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
        }
        else if (axes == RotationAxes.MouseX) {
            rotationX += CFInput.GetAxis("VerticalRotate") * -sensitivityX;
            // Limits are negated and swapped, so the defaults -10 and 30 hold pitch between -30
            // and 10.
            rotationX = Mathf.Clamp(rotationX, -maximumX, -minimumX);
            transform.localEulerAngles = new Vector3(rotationX, 0, 0);
        }
        else {
            rotationY += CFInput.GetAxis("HorizontalRotate") * sensitivityY;
            rotationY = Mathf.Clamp(rotationY, minimumY, maximumY);
            transform.localEulerAngles = new Vector3(0, rotationY, 0);
        }
    }

    public void AdjustSensitivityX(float _sensitivityX)
    {
        sensitivityX = _sensitivityX;
        // Saves the slider's value, not the argument.
        PlayerPrefs.SetFloat("SensitiveValue", SensitiveSlider.value);
    }
    public void AdjustSensitivityY(float _sensitivityY)
    {
        sensitivityY = _sensitivityY;
        PlayerPrefs.SetFloat("SensitiveValue", SensitiveSlider.value);
    }
}
