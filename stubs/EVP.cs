// Stand-in for the EVP vehicle physics asset: the camera, damage and input behaviours the game touches; no driving physics.
using UnityEngine;

namespace EVP
{
    // Keeps the camera on its target in one of a few views; NextCameraMode cycles them.
    public class VehicleCameraController : MonoBehaviour
    {
        static readonly string[] cameraModeNames = { "Follow", "High", "Driver" };

        public Transform target;
        public int cameraMode;

        public void NextCameraMode()
        {
            cameraMode = (cameraMode + 1) % cameraModeNames.Length;
            Engine.Print("[camera] mode " + cameraModeNames[cameraMode]);
        }

        void Update()
        {
            if (target == null) return;
            Vector3 p = target.position;
            Vector3 back = -target.forward;
            switch (cameraMode)
            {
                case 0:
                    transform.position = p + back * 6f + Vector3.up * 2.5f;
                    transform.LookAt(target);
                    break;
                case 1:
                    transform.position = p + back * 4f + Vector3.up * 12f;
                    transform.LookAt(target);
                    break;
                default:
                    transform.position = p + Vector3.up * 1.2f;
                    transform.rotation = target.rotation;
                    break;
            }
        }
    }

    // Damage: InitMeshes readies the car's meshes to take damage, ResetMeshes puts the original
    // meshes back; there are no meshes to deform here.
    public class VehicleDamage : MonoBehaviour
    {
        public void InitMeshes() { }

        public void ResetMeshes() { }
    }

    // The player's driving input; the game only switches it on and off.
    public class VehicleStandardInput : MonoBehaviour
    {
    }
}
