/*
 * Destroys each parentless roadMat piece that enters this trigger and completes the level from the
 * second piece on. Holding B turns on the throwing pipe.
 */
using UnityEngine;
using ControlFreak2;
public class ConcreteMixer : MonoBehaviour
{
    int count;
    public GameObject throwingPipe;

    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "roadMat" && other.transform.parent == null)
        {
            Destroy(other.gameObject);
            count++;
            if (count >= 2)
            {
                FindObjectOfType<GameManager>().LevelComplete();
            }
        }
    }
    void UnloadMixer()
    {
        throwingPipe.SetActive(true);
    }
    void FixedUpdate()
    {
        if (CF2Input.GetKey(KeyCode.B))
        {
            UnloadMixer();
        }
    }
}
