/*
 * Keeps one manager alive across scene loads that puts a fade overlay on each new scene's canvas
 * and shows it just before switching scenes. Awake keeps the first instance, subscribes
 * LevelLoaded to scene loading and removes duplicate components. On every load with fading
 * enabled, LevelLoaded creates a fresh overlay from the prefab and leaves it hidden. FadeIntoScene
 * turns that overlay on and then loads the named scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class FadeScreenManager : MonoBehaviour
{
    public bool enableFade;
    public FadeImageUI fadeImage;

    public static FadeScreenManager singleton { get; private set; }

    private FadeImageUI currentFadeImageUI;

    public Color fadeImageColor = Color.white;
    public float fadeDuration = 1.5f;

    private void Awake()
    {
        if (singleton == null)
        {
            // Only the surviving instance subscribes, so LevelLoaded runs once per scene load.
            SceneManager.sceneLoaded += LevelLoaded;

            singleton = this;
            DontDestroyOnLoad(this);
        }
        else
        {
            // otherwise, just destroy this component.
            DestroyImmediate(this);
        }
    }

    private void LevelLoaded(Scene scene, LoadSceneMode mode)
    {
        if (enableFade)
        {
            // With several canvases, the overlay goes on whichever one FindObjectOfType returns.
            Canvas sceneCanvas = FindObjectOfType<Canvas>();

            if (sceneCanvas != null)
            {
                if (fadeImage != null)
                {
                    currentFadeImageUI = Instantiate(fadeImage, Vector3.zero, Quaternion.identity);
                    currentFadeImageUI.EnableFadeImageUI(fadeImageColor, sceneCanvas.transform);

                    // turn off the fade image.
                    currentFadeImageUI.SetImageOn();
                    currentFadeImageUI.SetImageOff();
                }
                else
                {
                    Debug.LogError("Fade image wasn't set in the inspector. Fade wont work.");
                }
            }
            else
            {
                Debug.LogWarning("Couldn't find a scene canvas");
            }
        }
    }

    public void FadeIntoScene(string sceneName)
    {
        if (enableFade)
        {
            if (currentFadeImageUI != null)
            {
                // The overlay appears on the old scene's canvas right before LoadScene replaces
                // that scene.
                currentFadeImageUI.SetImageOn();
                SceneManager.LoadScene(sceneName);
            }
            else
            {
                SceneManager.LoadScene(sceneName);
                Debug.LogError("You are trying to fade into a scene without setting the fade image prefab.");
            }
        }
        else
        {
            SceneManager.LoadScene(sceneName);
        }
    }
}
