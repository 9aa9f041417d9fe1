/*
 * Makes the target a falling physics body and declares the level won when it touches an object
 * tagged as ground, unless GameplayManager has already set gameOver.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class Target : MonoBehaviour {
	private Collider myCollider;

	[HideInInspector]
	public Rigidbody myRigidbody;

	void Awake () 
	{
		myRigidbody = GetComponent<Rigidbody> ();
		myCollider = GetComponent<Collider> ();

		myRigidbody.isKinematic = false;
		myRigidbody.useGravity = true;
		myCollider.isTrigger = false;

	}

	//once the target hits the ground, player won the game
	//==========================================
	void OnCollisionEnter(Collision other)
	{
		if(!GameplayManager.singleton.gameOver && string.Equals(other.transform.tag,GameSettings.GROUND_TAG))
		{
			GameplayManager.singleton.GameWon ();

			// Disabling the collider stops later ground contacts from calling GameWon again.
			myCollider.enabled = false;
			myRigidbody.isKinematic = true;
		}
	}

}
