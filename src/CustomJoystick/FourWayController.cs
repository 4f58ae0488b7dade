/*
 * Each frame, snaps joystick input to the nearest of four fixed axes. It maps that axis into the
 * main camera's local space, keeps only the horizontal part and moves this object along it at one
 * unit per second.
 */
using UnityEngine;
using CnControls;

namespace CustomJoystick
{
    public class FourWayController : MonoBehaviour
    {
        private Transform _mainCameraTransform;

        private Vector3[] directionalVectors = { Vector3.forward, Vector3.back, Vector3.right, Vector3.left };

        private void Awake()
        {
            _mainCameraTransform = Camera.main.transform;
        }

        private void Update()
        {
            Vector3 worldspaceDirection = new Vector3(CnInputManager.GetAxis("Horizontal"), 0, CnInputManager.GetAxis("Vertical"));
            // Input with a squared magnitude below 1e-05 counts as idle, and the object stays put.
            if (worldspaceDirection.sqrMagnitude < 1e-05f)
            {
                return;
            }
            else
            {
                // Keeps the axis with the highest dot product. For example, input (0.3, 0, 0.8)
                // scores 0.8 for forward, -0.8 for back, 0.3 for right and -0.3 for left, so
                // forward wins. Only a strictly larger score replaces the current pick, so ties
                // keep the earlier entry.
                Vector3 movementDirectionInWorldSpace = directionalVectors[0];
                float dot = Vector3.Dot(worldspaceDirection, movementDirectionInWorldSpace);
                for (int index = 1; index < directionalVectors.Length; index++)
                {
                    float testDot = Vector3.Dot(worldspaceDirection, directionalVectors[index]);
                    if (testDot > dot)
                    {
                        movementDirectionInWorldSpace = directionalVectors[index];
                        dot = testDot;
                    }
                }

                var localDirection = _mainCameraTransform.InverseTransformDirection(movementDirectionInWorldSpace);
                localDirection.y = 0;
                // Normalizing after zeroing y keeps the speed at one unit per second whatever the
                // camera's tilt.
                localDirection.Normalize();
                transform.position += localDirection * Time.deltaTime;
            }
        }
    }
}
