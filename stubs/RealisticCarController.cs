// Stand-in for Realistic Car Controller (RCC_CarControllerV3, RCC_Camera): a plain stand-in with the
// fields that src/ sets. Car physics and the camera rig are not rebuilt.
using UnityEngine;

public class RCC_CarControllerV3 : MonoBehaviour
{
    public bool canControl = true;
    public bool engineRunning;
}

public class RCC_Camera : MonoBehaviour
{
    public Transform _playerCar;
    public float TPSDistance = 6f;
    public float TPSHeight = 2f;
}
