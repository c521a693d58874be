/*
 * Lets a trigger volume grab objects whose tag is in pickableObjects. Entering one records it and
 * shows the pick button. Pick (P key, or touching a "roadMat" collider) parents it to this
 * transform as a kinematic, gravity-free body at the picking position's local offset. Drop (L key)
 * unparents it, restores physics, pushes it and spawns a one-second sand effect. The flags
 * canPick, picked, canDrop and dropped gate both calls, and CheckControl matches the two buttons
 * to those flags.
 */
using UnityEngine;
using System.Collections;
using ControlFreak2;

public class ExcavatorHandPick : MonoBehaviour {

	public string[] pickableObjects;
	private string currPickedObject;
	public Transform pickBtn;
	public Transform dropBtn;
	public Transform pickingPosition;
	public GameObject sandThrowingParticle;

	private float currValue;
	private bool canPick;
	private bool picked;
	private bool canDrop;
	private bool dropped;
	private Vector3 posForPickedObject;

	[Header("Object in Hand of Lifter (Optional Assign)")]
	public GameObject pickedObject;

	void Start () {
		currValue = 0;
		pickBtn.gameObject.SetActive(false);
		dropBtn.gameObject.SetActive(false);
		// The offset is read once here, so later moves of pickingPosition do not change where
		// picked objects are placed.
		posForPickedObject = pickingPosition.localPosition;
		picked = false;
		canPick = false;
		canDrop = false;
		dropped = false;
	}

	void OnTriggerEnter ( Collider other  )
	{
		foreach(string item in pickableObjects)
		{
			// A candidate is only recorded while nothing is held, and a later listed object
			// replaces pickedObject until Pick runs.
			if(other.gameObject.tag == item && !picked)
			{
				currPickedObject = item;
				pickedObject = other.gameObject;
				pickBtn.gameObject.SetActive(true);
				canPick = true;
			}
			// Because this check sits inside the loop, Pick is tried once per pickableObjects
			// entry, and it only acts if canPick is already true from an earlier listed object.
			if(other.gameObject.tag=="roadMat")
			{
				Pick();
			}
		}
	}

	void OnTriggerExit ( Collider other  )
	{
		// Any collider leaving clears canPick, but canDrop is only cleared once a drop has
		// happened.
		canPick = false;
		if(dropped)
		{
			canDrop = false;
		}
		StartCoroutine(CheckControl());
	}

	IEnumerator CheckControl()
	{
		// The buttons show the flags as they stand 0.1 seconds after the call.
		yield return new WaitForSeconds(0.1f);
		if(canDrop)
		{
			dropBtn.gameObject.SetActive(true);
		}else
		{
			dropBtn.gameObject.SetActive(false);
		}
		if(canPick){
			pickBtn.gameObject.SetActive(true);
		}else
		{
			pickBtn.gameObject.SetActive(false);
		}
	}

	void Pick()
	{
		if(canPick && !picked)
		{
			pickedObject.transform.SetParent(transform);

			pickedObject.GetComponent<Rigidbody>().useGravity = false;
			pickedObject.GetComponent<Rigidbody>().isKinematic  = true;
			pickedObject.GetComponent<Rigidbody>().mass  = 0;
			pickedObject.transform.localPosition = posForPickedObject;

			canPick = false;
			canDrop = true;
			picked = true;
			dropped = false;

			StartCoroutine(CheckControl());
		}
	}

	void Drop()
	{
		if(canDrop)
		{
			pickedObject.transform.SetParent(null);
			pickedObject.GetComponent<Rigidbody>().isKinematic  = false;
			// This is a single push of 100 along world forward, not the digger's facing.
			pickedObject.GetComponent<Rigidbody>().AddForce(Vector3.forward*100f);
			pickedObject.GetComponent<Rigidbody>().useGravity = true;
			pickedObject.GetComponent<Rigidbody>().mass  = 1;
			dropped = true;
			canPick = true;
			canDrop = false;
			picked = false;
			GameObject sandEffect = Instantiate(sandThrowingParticle, transform.position, Quaternion.identity);
			Destroy(sandEffect,1f);

			StartCoroutine(CheckControl());
		}
	}

	/// <summary>
	/// GetKey stays true while the key is held, so Pick or Drop runs every physics step, and the
	/// flags make the repeats do nothing.
	/// </summary>
	void FixedUpdate () {
		if(CF2Input.GetKey(KeyCode.P))
		{
			Pick();
		}
		if(CF2Input.GetKey(KeyCode.L))
		{
			Drop();
		}
	}
}
