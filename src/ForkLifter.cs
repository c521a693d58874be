/*
 * Drives a fork up and down between minDown and maxUp with U and J, tweening its local Y. It picks
 * up a touching object with a listed tag and holds it at zero local offset with physics off. L
 * drops it, turns its capsule collider into a trigger and, for "Bomb", activates its first child.
 * FixedUpdate clears all flags whenever the fork has no children.
 */
using UnityEngine;
using DG.Tweening;
using ControlFreak2;

public class ForkLifter : MonoBehaviour {

	public float maxUp;
	public float minDown;
	public float lifterSpeed;
	public string[] pickableObjects;

	private string currPickedObject;
	private float currValue;
	private bool canPick;
	private bool picked;
	private bool canDrop;
	private bool dropped;
	private Vector3 posForPickedObject;

	[Header("         Object in Hand of Lifter (Optional Assign)")]
	public GameObject pickedObject;

	void Start () {
		currValue = -0.24f;
		// currValue must equal the Y set here, because LifterMoveUpDown steps from currValue and
		// not from the transform.
		transform.localPosition = new Vector3(0,currValue,0.758f);
		picked = false;
		canPick = false;
		canDrop = false;
		dropped = false;
	}

	void OnTriggerEnter ( Collider other  )
	{
		foreach(string item in pickableObjects)
		{
			if(other.tag == item && !picked)
			{
				currPickedObject = item;
				pickedObject = other.gameObject;
				// A pick on contact needs an empty fork, and Pick is called at once.
				if(transform.childCount==0){
					canPick = true;
				}
				Pick();
			}
		}
	}

	void OnTriggerExit ( Collider other  )
	{
		canPick = false;
		if(dropped)
		{
			canDrop = false;
		}
	}

	void Pick()
	{
		if(canPick && !picked)
		{
			pickedObject.transform.SetParent(transform);
			pickedObject.transform.localPosition  = Vector3.zero;
			pickedObject.GetComponent<Rigidbody>().useGravity = false;
			pickedObject.GetComponent<Rigidbody>().isKinematic  = true;
			pickedObject.GetComponent<Rigidbody>().mass  = 0;
				
			canPick = false;
			canDrop = true;
			picked = true;
			dropped = false;
		}
	}

	void Drop()
	{
		if(canDrop){
			if(pickedObject.tag=="Bomb")
			{
				GameObject child=pickedObject.transform.GetChild(0).gameObject;
				child.SetActive(true);
			}
			pickedObject.transform.SetParent(null);
			// After the drop, the capsule no longer collides solidly.
			pickedObject.GetComponent<CapsuleCollider>().isTrigger=true;
			pickedObject.GetComponent<Rigidbody>().isKinematic  = false;
			pickedObject.GetComponent<Rigidbody>().AddForce(Vector3.forward*100f);
			pickedObject.GetComponent<Rigidbody>().useGravity = true;
			pickedObject.GetComponent<Rigidbody>().mass  = 1;
			dropped = true;
			canPick = true;
			canDrop = false;
			picked = false;
		}
	}

	void LifterMoveUpDown(int move)
	{
		// Each step is clamped, so currValue stays in range. If the starting -0.24 lies outside
		// it, no key moves the fork.
		if(currValue >= minDown && currValue <= maxUp)
		{	
			switch(move)
			{
			case +1:
				currValue +=  0.01f;
				if(currValue>maxUp){
					currValue=maxUp;
				}
				transform.DOLocalMoveY(currValue,0.1f);
				break;
			case -1:
				// With minDown = -0.3, a step from -0.295 gives -0.305, which is clamped to -0.3
				// and calls Pick. Holding J at the bottom keeps retrying Pick.
				currValue -= 0.01f;
				if(currValue<minDown)
				{
					currValue=minDown;
					Pick();
				}
				transform.DOLocalMoveY(currValue,0.1f);
				break;
			}
		}
	}
	/// <summary>
	/// The last direction requested, read only right after it is set.
	/// </summary>
	private int liftermove;
	void FixedUpdate () {
		// An empty fork resets the state every physics step, so a load removed some other way
		// frees the lifter; only a load touching the forks can then be picked.
		if(transform.childCount==0)
		{
			dropped = true;
			canPick = false;
			canDrop = false;
			picked = false;
		}
		if(CF2Input.GetKey(KeyCode.U))
		{
			liftermove=1;
			LifterMoveUpDown(liftermove);
		}
		if(CF2Input.GetKey(KeyCode.J))
		{
			liftermove=-1;
			LifterMoveUpDown(liftermove);
		}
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
