/*
 * When a particle hits an object tagged "MainPlayer", the first LoaderTroley's roadMaterial widens
 * to X scale 8.5 over two seconds, then lowers to local Y 0.
 */
using DG.Tweening;
using UnityEngine;

public class ParticleCollision : MonoBehaviour
{
    void OnParticleCollision(GameObject other)
    {
        print(" tag " + other.tag);

        if (other.tag == "MainPlayer")
        {
            FindObjectOfType<LoaderTroley>().roadMaterial.transform.DOScaleX(8.5f,2f).OnComplete(()=>
            {
                FindObjectOfType<LoaderTroley>().roadMaterial.transform.DOLocalMoveY(0, 3);
            });
         
        }
    }
}
