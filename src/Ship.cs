/*
 * Flies a rigidbody ship from keyboard and mouse. W, A, S, D, Space and Left Shift push it along
 * its own axes, Q and E roll it, mouse movement yaws and pitches it, and Escape quits. Every push
 * uses VelocityChange, so the ship's mass has no effect, and opposite keys held together cancel
 * out.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
public class Ship : MonoBehaviour
{
    Rigidbody myRigidbody;

    [SerializeField]
    float moveSpeed = 100f;
    [SerializeField]
    float turnSpeed = 10f;

    void Start()
    {
        // Locking the cursor keeps mouse deltas coming even when the pointer would otherwise reach
        // the screen edge.
        Cursor.lockState = CursorLockMode.Locked;
        
        myRigidbody = GetComponent<Rigidbody>();
    }

    void Update()
    {
        HandleInput();
    }

    void HandleInput()
    {
        if (Input.GetKey(KeyCode.W))
        {
            // With moveSpeed 100, holding W adds 100 units per second of speed along forward for
            // each second it is held.
            myRigidbody.AddForce(transform.forward * (moveSpeed * Time.deltaTime), ForceMode.VelocityChange);
        }
        if (Input.GetKey(KeyCode.A))
        {
            myRigidbody.AddForce(-transform.right * (moveSpeed * Time.deltaTime), ForceMode.VelocityChange);
        }
        if (Input.GetKey(KeyCode.S))
        {
            myRigidbody.AddForce(-transform.forward * (moveSpeed * Time.deltaTime), ForceMode.VelocityChange);
        }
        if (Input.GetKey(KeyCode.D))
        {
            myRigidbody.AddForce(transform.right * (moveSpeed * Time.deltaTime), ForceMode.VelocityChange);
        }
        if (Input.GetKey(KeyCode.Space))
        {
            myRigidbody.AddForce(transform.up * (moveSpeed * Time.deltaTime), ForceMode.VelocityChange);
        }
        if (Input.GetKey(KeyCode.LeftShift))
        {
            myRigidbody.AddForce(-transform.up * (moveSpeed * Time.deltaTime), ForceMode.VelocityChange);
        }

        if (Input.GetKey(KeyCode.Q))
        {
            // Q and E roll about the forward axis in opposite directions.
            myRigidbody.AddTorque(transform.forward * (turnSpeed * Time.deltaTime), ForceMode.VelocityChange);
        }
        if (Input.GetKey(KeyCode.E))
        {
            myRigidbody.AddTorque(transform.forward * -(turnSpeed * Time.deltaTime), ForceMode.VelocityChange);
        }

        // Mouse axes are already per-frame movement, so no deltaTime.
        myRigidbody.AddTorque(transform.up * (turnSpeed * Input.GetAxis("Mouse X")), ForceMode.VelocityChange);
        // A positive torque about the right axis tips the nose down, so Y is negated to make
        // moving the mouse up pitch the nose up.
        myRigidbody.AddTorque(transform.right * -(turnSpeed * Input.GetAxis("Mouse Y")), ForceMode.VelocityChange);

        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Application.Quit does nothing when running inside the Unity editor.
            Application.Quit();
        }
    }
}
