using ControlFreak2;
using UnityEngine;

public class CamControll : MonoBehaviour
{
    public Transform player;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Only z follows the player. x and y keep their scene values.
        transform.position = new Vector3(transform.position.x, transform.position.y, player.position.z);
    }
}
