// Stand-in for the Standard Assets cameras (UnityStandardAssets.Cameras): a plain stand-in with the
// members that src/ sets. The camera rig is not rebuilt: while enabled, the free-look camera stands
// on its target.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public class FreeLookCam : MonoBehaviour
    {
        public float m_LookAngle;
        Transform m_Target;

        public Transform Target => m_Target;

        public void SetTarget(Transform newTransform)
        {
            m_Target = newTransform;
        }

        void Update()
        {
            if (m_Target != null)
            {
                transform.position = m_Target.position;
            }
        }
    }

    public class ProtectCameraFromWallClip : MonoBehaviour
    {
        public float closestDistance = 0.5f;
    }
}
