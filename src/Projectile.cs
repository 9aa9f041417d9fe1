/*
 * Sets up the projectile as a falling physics body, then pushes it along the launch direction when
 * GameplayManager calls ApplyForce on a fresh clone.
 */
using UnityEngine;

[RequireComponent(typeof(Rigidbody))]
[RequireComponent(typeof(Collider))]
public class Projectile : MonoBehaviour {
	
	private Rigidbody myRigidbody;
	private Collider myCollider;


    //initializations
    //===============
	void Awake () 
	{
		myRigidbody = GetComponent<Rigidbody> ();
		myCollider = GetComponent<Collider> ();

		// Non-kinematic with gravity, so the added force moves it.
		myRigidbody.isKinematic = false;
		myRigidbody.useGravity = true;
		myCollider.isTrigger = false;
	}


	//applying a force to this projectile. Called by GameplayManager.
	//=================================
	public void ApplyForce (Vector3 force, ForceMode forceMode)
	{
		myRigidbody.AddForce(force,forceMode);
	}
}
