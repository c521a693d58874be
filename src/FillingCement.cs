/*
 * On the first contact with a "Cement" collider, this hides its own mesh, shows the fill and grows
 * it along Z over 16 seconds, then completes the mission.
 */
using UnityEngine;
using DG.Tweening;
public class FillingCement : MonoBehaviour {

	public Transform fillingArea;

	bool once = true;

	void OnTriggerEnter ( Collider other  )
	{
		if(other.tag=="Cement" && once){
			once = false;
			GetComponent<MeshRenderer>().enabled = false;
			fillingArea.GetChild(0).GetComponent<MeshRenderer>().enabled = true;
			fillingArea.DOScaleZ(30.066f,16f).OnComplete(()=>{
				FindObjectOfType<MissionAI>(). MissionDone();
			});
		}
	}
}
