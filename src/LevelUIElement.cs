using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The level button that MenuSceneController instantiates on the level select pages, one per level.
/// </summary>
public class LevelUIElement : MonoBehaviour {

	public Button levelButton;
	public Text levelNumberText;
	public Image[] starsImages;
	public Transform lockedImage;

	private int levelIndex;
	private System.Action<int> onLevelSelected;

	public void SetUpLevelUIElement (Level level, int index, System.Action<int> callback, Transform parent)
	{
		transform.SetParent (parent, false);
		transform.localScale = Vector3.one;

		levelIndex = index;
		onLevelSelected = callback;

		// Levels are numbered from 1 on the button.
		levelNumberText.text = (index + 1).ToString ();

		for (int i = 0; i < starsImages.Length; i++) {
			starsImages [i].gameObject.SetActive (i < level.starsObtained);
		}

		// A locked level shows its lock and lets no click through.
		lockedImage.gameObject.SetActive (!level.unlocked);
		levelButton.interactable = level.unlocked;
		levelButton.onClick.AddListener (UIButton_SelectLevel);
	}

	public void UIButton_SelectLevel ()
	{
		onLevelSelected (levelIndex);
	}
}
