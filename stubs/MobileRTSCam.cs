// Plain stand-in for the outside RTS camera asset (BE.MobileRTSCam), written from its callers;
// not the real asset. While it has a target, the camera follows it at the given offset.
using UnityEngine;

namespace BE
{
    public class MobileRTSCam : MonoBehaviour
    {
        public static bool cameraCanMove = true;
        public static bool rotateFunctions = true; // last value given to TurnRotateFunctions
        public Transform targetToFollow;
        public Vector3 targetOffsetFollow;

        public static void TurnRotateFunctions(bool on) => rotateFunctions = on;

        void LateUpdate()
        {
            if (targetToFollow) transform.position = targetToFollow.position + targetOffsetFollow;
        }
    }
}
