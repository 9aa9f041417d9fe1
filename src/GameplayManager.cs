using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

/// <summary>
/// Singleton that runs one level: it takes taps, launches projectiles, counts shots left and
/// decides the win or loss. Other scripts reach it through GameplayManager.singleton.
/// </summary>
public class GameplayManager : MonoBehaviour {
	public bool everythingSet;

	private int currentNumberOfProjectiles;

	private bool canShoot = true;
	public int numberOfProjectilesForLevel = 3;
	public Target target;
	public Camera mainCamera;
	public Projectile projectile;

	public float forceToApply = 1000f;
	public ForceMode forceMode;

	public bool hasObjectToRotate;
	public float objectRotationDuration = 0.5f;
	private bool finishedRotation = true;

	public Transform projectileStartPoint;
	public Transform objectToRotate;

	public bool gameOver;
	public bool gameWon;

	public bool continuedGame;

	private bool isTutorialOn;

	public float waitForLastShootSeconds = 4f;
	public float minVelocityForTargetToCheck = 0.2f;

	//singleton <==
	//=============
	public static GameplayManager singleton { get; private set; }

	//first initializations
	//=====================
	void Awake () 
	{
		//=== setting the singleton for GameplayManager
		if (singleton==null)
			singleton= this;
		else DestroyImmediate(this.gameObject);

		//do we have a normal camera? if not, get it from scene.
		//=====================================================
		everythingSet = true;
		// The missing-camera check comes first because the projectile start point below falls back
		// to the camera transform. With no camera at all that fallback is skipped.
		if (mainCamera == null) {
			mainCamera = Camera.main;
			Debug.LogWarning("Main camera isn't assigned in inspector. Trying to get the main camera of the scene.");
			if (mainCamera == null) {
				everythingSet = false;
				Debug.LogError ("We couldn't find a camera. Please assign it in the inspector");
			}
		}

		//check if projectile start point is NOT set.
		//===========================================
		if (projectileStartPoint == null && mainCamera != null) {
			Debug.LogWarning ("You haven't set a projectile start position. We will use the camera position instead.");
			projectileStartPoint = mainCamera.transform;
		}

		//Check if the object to rotate is actually set in scene.
		//even if we say in the Editor that we have an object to rotate,
		//we need to make sure that it is actually there.
		//==================================================
		if (objectToRotate == null) {
			Debug.LogWarning (
				"You set the that you have an object to rotate, but it is not set in the inspector."
			);
			hasObjectToRotate = false;
		}

		//just in case we got a collider attached to the projectile start pos.
		//====================================================================
		Collider projectileCollider = (projectileStartPoint != null) ? projectileStartPoint.gameObject.GetComponent<Collider> () : null;
		if (projectileCollider != null) {
			projectileCollider.enabled = false;
			Debug.LogWarning (
				"We've found that you had a collider attached to the projectiles start position. We will disable it, so the projectiles won't get stuck."
			);
		}

		//we have to make sure the target is assigned,
		//otherwise we can't win the game.
		//==================================================
		if (target == null) {
			Debug.LogWarning (
				"You haven't set the target in the Editor. Please make sure that you do this. I will try to get it from the scene."
			);

			// If no Target is assigned in the inspector and none exists in the scene, the level is
			// declared won at once so the player is not stuck.
			target = FindObjectOfType<Target> ();
			if (target == null) {
				everythingSet = false;
				Debug.LogError (
					"You don't have a target in this level. We can't start the game without a target. We will declare the level as won."
				);

				GameWon ();
			}
		}
	}

	//when the game is starting we need to make sure that
	//all those variables are assigned correctly
	//============================================
	void Start () 
	{
		// State is reset here and not only at declaration, so reloading the scene for a retry
		// always starts with zero shots used and no result.
		currentNumberOfProjectiles = 0;
		gameOver = gameWon = continuedGame = false;
		canShoot = true;
		finishedRotation = true;


		GameplayUIController.singleton.UpdateNumberOfProjectilesText (
			numberOfProjectilesForLevel - currentNumberOfProjectiles
		);

		int numberOfGamesPlayed = SaveSystemManager.GetNumberOfGamesPlayed ();
		// The tutorial is shown only when the saved games-played count is exactly 1. While it is
		// on, Update ignores taps.
		isTutorialOn = (numberOfGamesPlayed == 1) ? true : false;
		GameplayUIController.singleton.SetTutorialPanel (isTutorialOn);

		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlayBackgroundMusic (SoundManager.singleton.gameBackgroundMusic);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}
	}
	//============
	//<== end Start

	//our main game loop
	//==================
	void Update ()  
	{
		//check if we can play the game. Did we set this game right?
		if (everythingSet) {
			
			//if the levels didn't finish and we can still shoot
			//and we don't have the tutorial panel on and its ok to shoot
			//...we can shoot.
			//=========================================================
			if (gameWon == false && 
				gameOver == false && 
				canShoot == true && 
				isTutorialOn == false
			)
			{
				//only shoot on mouse click or touch press left button
				//====================================================
				if (Input.GetMouseButtonDown (0)) {
					//check if the touch (pointer 0) or the mouse is over some UI item
					bool pointerIsOverUIElement = 
						EventSystem.current.IsPointerOverGameObject(0) ||
						EventSystem.current.IsPointerOverGameObject();

					// Taps over UI, such as the pause button, must not also fire a shot.
					if (!pointerIsOverUIElement) {
						Shoot ();
					}
				}

			} // end if
		}
	}//== end Update


	//this will launch the projectile
	//==================================================
	void Shoot ()
	{
		//get shoot target position.
		//remember: i've added 10 to get the right z position of the camera.
		//if your camera has a different z position, set this => 10 to that value.
		//=======================================================================
		Vector3 touchPosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10);
		// Z is the distance from the camera that the tap is projected to. With a z of 10, a tap at
		// the screen centre lands 10 world units in front of the camera.
		Vector3 positionToShoot = mainCamera.ScreenToWorldPoint(touchPosition);
	
		
		//if we have an object to rotate, rotate it
		//and launch the projectile.
		//otherwise just normally launch the projectile.
		//=================================================
		if (hasObjectToRotate) {

			//if we are not already rotating the object to rotate.
			//===================================================
			if (finishedRotation == true) {
				// The shot is counted now, but the projectile only leaves after the rotation
				// coroutine finishes. A tap while a rotation is still running is dropped and not
				// counted.
				StartCoroutine (RotateObject(positionToShoot));
			} 

			//we exit this method and we don't increment the projectiles number.
			//==================================================================
			else return ;

		} 

		//if there isn't an object to rotate before shooting,
		//just normally launch the projectile.
		//===================================================
		else LaunchProjectile (positionToShoot);//<===

		//increase current numbers of projectiles used
		//============================================
		currentNumberOfProjectiles++;

		//check if projectiles number is equal to maximum
		//number of projectiles for this level.
		//===============================================
		CheckIfGameOver ();

		//update the projectiles number in the UI
		//=======================================
		GameplayUIController.singleton.UpdateNumberOfProjectilesText(
			numberOfProjectilesForLevel - currentNumberOfProjectiles
		);
	}//==============


	//this method actually instantiate the projectile
	//also, it applies the force to projectile.
	//===============================================
	void LaunchProjectile(Vector3 positionToShoot)
	{
		//instantiate the projectile in the right position
		//================================================
		Projectile projectileCloned = 
			Instantiate (projectile, projectileStartPoint.position, Quaternion.identity);


		//get the direction to shoot the targeted position
		//================================================
		Vector3 launchDirection = (positionToShoot - projectileStartPoint.position).normalized;


		//apply the force to the new projectile instance
		//also multiply that direction to a force value.
		//==============================================
		projectileCloned.ApplyForce (launchDirection * forceToApply,forceMode);


		//play sound if sound manager is available
		//========================================
		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.shootSound);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}
	}//<== end LaunchProjectile()

	//us this method only if we have an object to rotate before shooting
	//==================================================================
	IEnumerator RotateObject(Vector3 launchPosition)
	{
		// This flag blocks a second rotation from starting until this one has launched its
		// projectile.
		finishedRotation = false;

		//get the direction to launch position + the projectiles start position
		//=====================================================================
		Vector3 positionToRotate = launchPosition - objectToRotate.position;


		//get current object rotation
		//===========================
		Quaternion startingRotation = objectToRotate.rotation;


		//get the rotation in the direction of launch position
		//positionToRotate will be the direction.
		//by default (Vector3.up) is the up vector for the object to rotate.
		//this is a good start reference, however if you set your object to rotate
		//in a different way, change Vector3.up with one of this: Vector3.left
		//Vector3.back, Vector3.forward, Vector3.back, Vector3.right
		// this will be the forward vector that you need.
		//========================================================================
		Quaternion desiredRotation = Quaternion.LookRotation (positionToRotate,Vector3.up);


		//interpolating to the desired rotation
		//=====================================================================
		float slerpPercentage = 0f;
		// With objectRotationDuration at 0.5, rate is 2, so at 60 fps the slerp reaches 1 after
		// about 30 frames. A duration of 0 would give an infinite rate, which finishes the
		// rotation in one frame.
		float rate = 1f / objectRotationDuration;
		while (slerpPercentage < 1f) {
			slerpPercentage += Time.deltaTime*rate;

			// Slerp clamps its factor at 1, so overshooting on the last frame still lands exactly
			// on desiredRotation.
			objectToRotate.rotation = Quaternion.Slerp (startingRotation, desiredRotation, slerpPercentage);
			yield return null;
		}

		//we can shoot now.
		//===============================
		finishedRotation = true;

		//launch the projectile
		//===============================
		LaunchProjectile(launchPosition);
	}

	//checking if game is over, if true, wait for last shot to hit the target.
	//========================================================================
	void CheckIfGameOver ()
	{
		// This check is for equality, so it fires only once, on the last allowed shot.
		// ContinueGame decrements the count so that it can fire again later.
		if (currentNumberOfProjectiles == numberOfProjectilesForLevel) {
			// Shooting stops at once, but the result waits so the last projectile has time to
			// knock the target down.
			canShoot = false;

			//StartCoroutine so if the target is falling
			//it will extend the check for last shot
			//======================================
			StartCoroutine(WaitForLastShoot(waitForLastShootSeconds));
		}
	}

	/// <summary>
	/// Waits checkDelay seconds, then declares game over unless the target is still moving
	/// vertically. While the target is moving, the wait restarts with the same delay.
	/// </summary>
	IEnumerator WaitForLastShoot(float checkDelay)
	{
		yield return new WaitForSeconds (checkDelay);
		Debug.Log ("We've waited for "+checkDelay+" seconds to see if the target touched the ground.");

		//check if the game is won. if not, it is gameover
		//================================================
		if (gameWon == false) {
			
			Debug.Log ("Target velocity: "+Mathf.Abs(target.myRigidbody.velocity.y));
			//if the target still has a vertical velocity bigger than
			//minVelocityForTargetToCheck it means that it is still falling.
			//we need to check this because if you add an obstacle and it hits the target
			//it will actually fall.
			//=====================================
			if (Mathf.Abs(target.myRigidbody.velocity.y) > minVelocityForTargetToCheck) {
				Debug.Log (
					"The target didn't fall and its velocity is bigger than 0 so lets wait for a bit more."
				);
				// StopCoroutine with a string name stops only coroutines started by name. The new
				// wait below is started by IEnumerator, so this stop does not cancel it; the
				// current wait simply ends after starting the next one.
				StopCoroutine ("WaitForLastShoot");
				StartCoroutine (WaitForLastShoot (checkDelay));
			} else {
				Debug.Log("The target didn't fall and its velocity is 0 so we go to game over.");

				GameOver ();
			}
		}
	}


	//called after a gameover
	//=========================================
	public void GameOver ()
	{
		// Target's win check reads this flag, so a target landing after this point no longer
		// turns the loss into a win. ContinueGame clears it.
		gameOver = true;
		Debug.Log ("Game Over. Game won: "+gameWon);

		//update in game UI Panels for gameover
		//=====================================
		GameplayUIController.singleton.UpdateGameOverPanel(gameWon,0,0);

		ShowSimpleAd ();

		//play sound if sound manager is available
		//========================================
		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.gameOverSound);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}
	}


	//called after the target falls on the ground
	//===========================================
	public void GameWon ()
	{
		// This can be called from Awake when there is no target, so it must not depend on Start
		// having run. The counts are still zero at that point, which gives 3 stars.
		Debug.Log ("Game Won");

		//the bool game won is true
		//=======================================================
		gameWon = true;

		//calculate how many stars we have
		//================================
		float percentageOfCompletion = 1f - 
			((float)currentNumberOfProjectiles / numberOfProjectilesForLevel);

		int numberOfStars = 0;

		//1 star => 0 - 0.34f (0 is a win with the last shot)
		if (percentageOfCompletion >= 0f) {
			numberOfStars += 1;
			
		} 

		//2 stars => 0.341f - 0.49f
		if (percentageOfCompletion > 0.34f) {
			numberOfStars += 1;
		}

		//3 stars 0.491f - 0.999f
		if (percentageOfCompletion > 0.49f) {
			numberOfStars += 1;
		}

		//calculate the score for level.
		//===============================
		int levelScore = 0;
		if (LevelManager.singleton != null) {
			// The score is (stars + 1) * 5 * level number. For example, 2 stars on the fourth
			// level (index 3) gives 3 * 5 * 4 = 60. It is 0 when there is no LevelManager.
			levelScore = (numberOfStars + 1) * 5 * (LevelManager.singleton.currentLevelIndex+1);
			LevelManager.singleton.FinishNewLevel (numberOfStars, levelScore);
		} else {
			Debug.LogWarning (
				"You are probably testing the game in the editor, so we won't save anything to level manager."
			);
		}


		Debug.Log ("Completion rate for level: "+percentageOfCompletion.ToString ("f3")+" Stars won: "+numberOfStars);
		//update the game over panel in UI
		//and update the number of stars
		//and the score for this level
		//================================
		GameplayUIController.singleton.UpdateGameOverPanel(gameWon,numberOfStars,levelScore);

		//at the end of the game, play sound
		//==================================
		if (SoundManager.singleton != null) {
			SoundManager.singleton.PlaySoundFX (SoundManager.singleton.gameWonSound);
		} else {
			Debug.LogWarning ("We have tried to play a sound but the sound manager is null.");
		}

		// ContinueGame sets continuedGame, and ShowSimpleAd checks it, so a game that was
		// continued never shows the interstitial ad.
		ShowSimpleAd ();
	}


	//continuing game after watching a rewarded video add
	//==========================
	public void ContinueGame ()
	{
		// Only one continue is allowed per level load. It refunds a single shot, so exactly one
		// more shot can be fired.
		if (continuedGame == false) {
			currentNumberOfProjectiles--;

			gameOver = gameWon = false;
			canShoot = true;
			continuedGame = true;
			GameplayUIController.singleton.ResetPanels ();
			GameplayUIController.singleton.UpdateNumberOfProjectilesText (
				numberOfProjectilesForLevel - currentNumberOfProjectiles
			);
		}
	}


	//restart the game after you either won/lost
	//==========================================
	public void RetryGame()
	{
		// The games-played counter is raised before reloading. The tutorial check and the ad
		// frequency both depend on it.
		SaveSystemManager.AddGamesPlayedPlayerData (1);

		if (FadeScreenManager.singleton != null) {
			FadeScreenManager.singleton.FadeIntoScene (SceneManager.GetActiveScene ().name);
		} else {
			SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		}
	}


	//go back to menu scene
	//this method is called after the game is over
	//============================================
	public void GoToMenu()
	{
		//if we have a fade screen manager, use it
		//========================================
		if (FadeScreenManager.singleton != null) {
			
			//if we have the level manager, use scene by scene name
			//=====================================================
			if (LevelManager.singleton != null) {
				FadeScreenManager.singleton.FadeIntoScene (LevelManager.singleton.MENU_SCENE_NAME);
			} 

			//otherwise go to menu scene by scene name
			//========================================
			else {
				FadeScreenManager.singleton.FadeIntoScene (GameSettings.MENU_SCENE);
			} 

		}

		//otherwise if we don't have a fade screen manager, just use normal scene manager.
		//================================================================================
		else {
			if (LevelManager.singleton != null) {
				SceneManager.LoadScene (LevelManager.singleton.MENU_SCENE_NAME);
			} else {
				SceneManager.LoadScene (GameSettings.MENU_SCENE);
			}
		}
	}

	//show simple video
	//after a specific numbers of games
	//but only if the user doesn't have already paid for ads
	//=====================================================
	void ShowSimpleAd ()
	{
		if (GamePreferences.singleton != null) {
			if (GamePreferences.singleton.ENABLE_UNITY_ADS) {
				// An ad is shown every N games played, where N comes from GamePreferences. An N of
				// 0 would make this modulo throw a DivideByZeroException.
				if (SaveSystemManager.GetNumberOfGamesPlayed () % GamePreferences.singleton.SHOW_ADS_AFTER_NUMBER_OF_GAMES == 0
				   && SaveSystemManager.GetPaidForRemoveAds () == false
				   && continuedGame == false) {

					if (AdsManager.singleton != null) {
						AdsManager.singleton.UNITY_ADS_ShowSimpleVideo ();
					} else {
						Debug.LogWarning ("You have tried to show a simple video ad but the ad manager isn't present here.");
					}
				}
			} else {
				Debug.LogWarning ("You set the unity ads off in the GamePreferences class.");
			}
		} else {
			Debug.LogError (
				"We couldn't find the GamePreferences. Either you didn't start from the SplashScene, where it initializes, " 
				+ "either you didn't create one.\nWe will use our default values.");
			// This is the same rule as above, using the GameSettings constants when no
			// GamePreferences object exists.
			if (SaveSystemManager.GetNumberOfGamesPlayed () % GameSettings.SHOW_ADS_AFTER_NUMBER_OF_GAMES == 0
				&& SaveSystemManager.GetPaidForRemoveAds () == false
				&& continuedGame == false) {

				if (AdsManager.singleton != null) {
					AdsManager.singleton.UNITY_ADS_ShowSimpleVideo ();
				} else {
					Debug.LogWarning ("You have tried to show a simple video ad but the ad manager isn't present here.");
				}
			}
		}
	}

	//if player click on Close button, set the tutorial off
	//=====================================================
	public void SetTutorialOff()
	{
		isTutorialOn = false;
	}

	//if player clicks on either pause or start button, set the tutorial on
	//=====================================================================
	public void SetTutorialOn()
	{
		// Pause reuses the tutorial flag, because that flag is what blocks shooting in Update.
		isTutorialOn = true;
	}

	/// <summary>
	/// Draws the launch point in the editor so it can be placed without running the game.
	/// </summary>
	void OnDrawGizmos ()
	{
		if (projectileStartPoint != null) {
			Gizmos.color = Color.green;
			Gizmos.DrawWireSphere (projectileStartPoint.position, 0.3f);
		}
	}

}//==== end class GameplayManager
