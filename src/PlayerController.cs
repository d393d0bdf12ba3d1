/*
 * Drives a CharacterController: HorizontalMove turns the object, VerticalMove sets forward speed
 * only while grounded, and gravity builds up in the vertical velocity each physics step.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour 
{
    CharacterController Player;

    public float MoveSpeed = 10.0f;
    public float TurnSpeed = 30.0f;
    public float Gravity = 9.81f;

    Vector3 moveHere = Vector3.zero;

    void Start()
    {
        Player = GetComponent<CharacterController>();
    }

	void FixedUpdate () 
    {
        transform.Rotate(new Vector3(0,Input.GetAxis("HorizontalMove") * TurnSpeed * Time.fixedDeltaTime));

        // Horizontal velocity is kept while airborne, so the last grounded input carries through a
        // fall.
        if (Player.isGrounded)
        {
            moveHere = new Vector3(0, 0, Input.GetAxis("VerticalMove"));
            moveHere = transform.TransformDirection(moveHere);
            moveHere *= MoveSpeed;
        }
        moveHere.y -= Gravity * Time.deltaTime;

        Player.Move(moveHere * Time.fixedDeltaTime);
	}
}
