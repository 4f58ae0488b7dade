/*
 * Moves a CharacterController by joystick input relative to the main camera and turns it to face
 * the movement direction. Physics.gravity is added every frame, even when there is no input.
 */
using UnityEngine;
using CnControls;

[RequireComponent(typeof(CharacterController))]
public class ThidPersonExampleController : MonoBehaviour
{
    private Transform _mainCameraTransform;
    private Transform _transform;

    private CharacterController _characterController;

    public float MovementSpeed = 10f;

    private void OnEnable()
    {
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
    }

    public void Update()
    {
        // Vertical input goes on the y axis, so it follows the camera's up direction before y is
        // zeroed and the vector is normalized to unit length.
        Vector3 moveDirection = new Vector3(CnInputManager.GetAxis("Horizontal"), CnInputManager.GetAxis("Vertical"));
        Vector3 movementVector = Vector3.zero;

        if (moveDirection.sqrMagnitude > 0.001f)
        {
            movementVector = _mainCameraTransform.TransformDirection(moveDirection);
            movementVector.y = 0f;
            movementVector.Normalize();

            _transform.forward = movementVector;
        }

        movementVector += Physics.gravity;
        _characterController.Move(movementVector * Time.deltaTime);
    }
}
