/*
 * Runs an unload animation when the vehicle reaches a trigger tagged "unLoad": the vehicle is
 * frozen, troley and troleyGate tilt, roadMaterial shrinks while the trigger's first child grows,
 * then both rotate back and the vehicle is released. OnTriggerEnter stores the trigger and its
 * child before calling Troley, whose DOTween completion callbacks use them. count picks one of
 * three stage sequences, and stage 3 repeats for every later unload.
 */
using DG.Tweening;
using UnityEngine;

public class LoaderTroley : MonoBehaviour {
    public GameObject troley, troleyGate, roadParticles, roadMaterial;
    /// <summary>
    /// Set only in OnTriggerEnter, so Troley must not run before a trigger has been entered.
    /// </summary>
    private GameObject roadMaterialAtUnload, tempUnloadPlace;
    public GameObject vehicle;

    private int count;

    // Use this for initialization
    void Start () {
        roadParticles.SetActive(false);
        count = 1;
    }

    private void Troley()
    {
        // Timing in every case: the gate tween ends 5 s after the trigger and the pile finishes at
        // 8 s, when troley starts rotating back. roadMaterial stops shrinking at 13 s, and its own
        // callback then turns the particles off again.
        switch (count)
        {
            case 1:
                // count advances before the tweens start, so a trigger during this animation
                // already runs stage 2.
                count = 2;
                troley.transform.DOLocalRotate(new Vector3(0f, 90f, -30f), 5f);
                troleyGate.transform.DOLocalRotate(new Vector3(30f, 0f, 0f), 5f).OnComplete(() => 
                {
                    roadParticles.SetActive(true);
                    roadMaterial.transform.DOScale(Vector3.zero, 8f).OnComplete(() => 
                    {
                        roadParticles.SetActive(false);
                    });
                    roadMaterialAtUnload.transform.DOScale(new Vector3(0.4f, 0.8f, 0.4f), 3f).OnComplete(()=> 
                    {
                        roadParticles.SetActive(false);
                        roadMaterial.SetActive(true);
                        troley.transform.DOLocalRotate(new Vector3(0f, 90f, 0f), 5f);
                        troleyGate.transform.DOLocalRotate(new Vector3(1f, 0f, 0f), 5f);
                        vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        vehicle.GetComponent<Rigidbody>().drag = 0.15f;
                        // The level completes as soon as the pile is done, while troley and
                        // troleyGate are still rotating back.
                        Object.FindObjectOfType<GameManager>().LevelComplete();
                    });
                });
                // Turned off right away, not in a callback, so this zone's BoxCollider cannot
                // start another sequence while this one plays.
                tempUnloadPlace.GetComponent<BoxCollider>().enabled = false;
                break;

            case 2:
                count = 3;
                troley.transform.DOLocalRotate(new Vector3(0f, 90f, -30f), 5f);
                troleyGate.transform.DOLocalRotate(new Vector3(30f, 0f, 0f), 5f).OnComplete(() =>
                {
                    roadParticles.SetActive(true);
                    // Stage 2 never completes the level.
                    roadMaterial.transform.DOScale(Vector3.zero, 8f).OnComplete(() =>
                    {
                        roadParticles.SetActive(false);
                    });
                    roadMaterialAtUnload.transform.DOScale(new Vector3(0.4f, 0.8f, 0.4f), 3f).OnComplete(() =>
                    {
                        roadParticles.SetActive(false);
                        roadMaterial.SetActive(true);
                        troley.transform.DOLocalRotate(new Vector3(0f, 90f, 0f), 5f);
                        troleyGate.transform.DOLocalRotate(new Vector3(1f, 0f, 0f), 5f);
                        vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        vehicle.GetComponent<Rigidbody>().drag = 0.15f;
                    });
                });
                tempUnloadPlace.GetComponent<BoxCollider>().enabled = false;
                break;

            case 3:
                // Writing 3 again keeps every later unload on this stage.
                count = 3;
                troley.transform.DOLocalRotate(new Vector3(0f, 90f, -30f), 5f);
                troleyGate.transform.DOLocalRotate(new Vector3(30f, 0f, 0f), 5f).OnComplete(() =>
                {
                    roadParticles.SetActive(true);
                    roadMaterial.transform.DOScale(Vector3.zero, 8f).OnComplete(() =>
                    {
                        roadParticles.SetActive(false);
                    });
                    roadMaterialAtUnload.transform.DOScale(new Vector3(0.4f, 0.8f, 0.4f), 3f).OnComplete(() =>
                    {
                        roadParticles.SetActive(false);
                        roadMaterial.SetActive(true);
                        troley.transform.DOLocalRotate(new Vector3(0f, 90f, 0f), 5f);
                        // Unlike stage 1, completion waits for the gate to finish rotating back,
                        // 13 s after the trigger.
                        troleyGate.transform.DOLocalRotate(new Vector3(1f, 0f, 0f), 5f).OnComplete(() => 
                        {
                            Object.FindObjectOfType<GameManager>().LevelComplete();
                        });
                        vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
                        vehicle.GetComponent<Rigidbody>().drag = 0.15f;
                    });
                });
                tempUnloadPlace.GetComponent<BoxCollider>().enabled = false;
                break;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if(other.tag == "unLoad")
        {
            // FreezeAll and a drag of 100 hold the vehicle during the animation; Troley's last
            // callback resets them to None and 0.15.
            vehicle.GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezeAll;
            print("Constraints Applied");
            vehicle.GetComponent<Rigidbody>().drag = 100f;
           
            tempUnloadPlace = other.gameObject;
            // GetChild(0) throws if the trigger object has no children.
            roadMaterialAtUnload = other.transform.GetChild(0).gameObject;
            Troley();
        }
    }
}
