using UnityEngine;

/// <summary>
/// An obstacle is either STATIC, which is fixed in place until something pushes it, or EXPLOSIVE,
/// which is physics-driven and blows up when hit by a projectile and, optionally, by other
/// obstacles.
/// </summary>
[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(Rigidbody))]
public class Obstacle : MonoBehaviour {

	private Rigidbody myRigidbody;
	private Collider myCollider;

	public ObstacleType obstacleType;

	//if this obstacle is colliding with some other obstacle
	//should explode as well obstacle.
	//=======================================================
	public bool enableCollisionWithOtherObstacles;

	public float explosionForce = 300f;

	public float explosionRadius = 3f;

	public Transform explosionParticlePrefab;

	public bool enableExplosionParticle = true;
	public bool disableObjectAfterCollision = true;
	public bool setObstacleMassInInspector;

	public float setMass = 1f;

	void Awake () 
	{
		myRigidbody = GetComponent<Rigidbody> ();
		myCollider = GetComponent<Collider> ();

		//when game starts all obstacles should be
		//kinematic and with gravity disabled.
		//=========================================
		if (obstacleType == ObstacleType.STATIC) {
			// STATIC obstacles are kinematic with no gravity, so they stay still until something
			// acts on them. They still collide, so the target can rest on them.
			myRigidbody.isKinematic = true;
			myRigidbody.useGravity = false;

			myCollider.isTrigger = false;

			myRigidbody.detectCollisions = true;
		} else {
			//this mean that we have an explosive obstacle
			//we need to make sure it have different rigidbody property
			//than normal.
			//===========================================================
			myRigidbody.isKinematic = false;
			myRigidbody.useGravity = true;
			myCollider.isTrigger = false;

		}

		//only if this bool is true we will set
		//the obstacles mass
		//=============================================
		if (setObstacleMassInInspector) {
			// The mass is overridden only when this option is ticked; otherwise the Rigidbody's
			// own mass is kept.
			myRigidbody.mass = setMass;
		}
	}


	//this methods is called when you need to explode the main
	//explosive obstacle. It will get all rigidbodies around the obstacle
	//and apply explosion force on them
	//=====================================
	void ApplyExplosionForce()
	{
		Collider[] allColliders = 
			Physics.OverlapSphere (transform.position, explosionRadius);

		foreach (Collider col in allColliders) {
			Rigidbody rgb = col.GetComponent<Rigidbody> ();
			if (rgb != null) {
				// Unity reduces the force with distance inside explosionRadius, so near bodies get
				// the most. The sphere also includes this obstacle's own Rigidbody, at distance 0.
				rgb.AddExplosionForce(explosionForce,transform.position,explosionRadius);
			}
		}
	}

	//spawn the explosion particle, play the sound and hide the obstacle
	//===============
	void ExplodeObstacle()
	{
		
		if (enableExplosionParticle) {
			if (explosionParticlePrefab != null) {
				Instantiate (explosionParticlePrefab, transform.position, Quaternion.identity);
			} else {
				Debug.LogWarning ("You have tried to instantiate a explosion particle but it is null.");
			}
		}

		//we need to make sure that we have set up the
		//sound manager in scene.
		//==============================================
		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.explosionSound);
		} else {
			Debug.LogWarning ("You have tried to play a sound but the SoundManager doesn't exist.");
		}

		// When disableObjectAfterCollision is false, the object stays active and can explode again
		// on a later hit.
		this.gameObject.SetActive (!disableObjectAfterCollision);
	}

	//when the explosive obstacle gets hit, we need to apply explosion force.
	//========================================================
	void OnCollisionEnter(Collision collision)
	{
		if (obstacleType == ObstacleType.EXPLOSIVE) {
			
			//we need to check if the collider object is a projectile
			//or if enableCollisionWithOtherObstacles == true, we need to check for obstacles
			//collision as well.
			//=========================================================================
			if (string.Equals (collision.transform.tag, GameSettings.PROJECTILE_TAG) ||
			   (string.Equals (collision.transform.tag, GameSettings.OBSTACLE_TAG))) {

				//if enableCollisionsWithOtherObstacles is FALSE
				//and the collision tag is OTHER_OBSTACLE
				//we will get out of here
				//=================================================================
				if (enableCollisionWithOtherObstacles == false 
					&& string.Equals (collision.transform.tag, GameSettings.OBSTACLE_TAG)) {
					// Obstacle-on-obstacle hits are ignored unless chain reactions are enabled.
					return;
				}
			
				// The force is applied before the object is deactivated, while it is still in
				// place.
				ApplyExplosionForce ();


				ExplodeObstacle ();
			}
		}
	}


	void OnDrawGizmos ()
	{
		if (obstacleType == ObstacleType.EXPLOSIVE) {
			Gizmos.color = new Color (1f, 0.1f, 0.1f, 0.4f);
			Gizmos.DrawWireSphere (transform.position, explosionRadius);
		}
	}

}//=== end class Obstacle
