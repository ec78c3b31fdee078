/*
 * Shows a loading screen. One second after Start it begins loading the "Main" scene additively.
 * When that finishes, it swaps the loading button for the enter button and plays its parent's
 * animation. A press and release after that clears the loading flag at the end of the frame,
 * broadcasts MSG_OnRemoveLoadingScreen through this object's hierarchy, and disables this script.
 */
using System.Collections;
using UnityEngine;

public class LoadScene : MonoBehaviour
{
    public GameObject LoadingButton;
    public GameObject EnterButton;

    AsyncOperation _levelLoadOp;
    bool _destroyed;
    bool _fingerWasDown;

    private void Start()
    {
        // Set to true here so InputManager ignores presses until the screen is removed.
        GameSettings.LoadingScreenIsActive = true;
        EnterButton.SetActiveRecursively(false);
        Invoke("DoLoadScene", 1);
        GameSettings.SoundManager.PlayMusic(MenuSoundParent.Instance.MusicAmbient);
    }
    
    void DoLoadScene()
    {
        _levelLoadOp = Application.LoadLevelAdditiveAsync("Main");
    }

    void Update()
    {
        if (_levelLoadOp == null || !_levelLoadOp.isDone) return;
        if (!_destroyed)
        {
            _destroyed = true;
            Destroy(LoadingButton);

            EnterButton.SetActiveRecursively(true);
            EnterButton.transform.parent.gameObject.animation.Play();
        }

        if (Input.touchCount > 0 || Input.GetMouseButton(0))
        {
            _fingerWasDown = true;
        }
        else if (_fingerWasDown)
        {
            // The finger was down, and now it is not, so we want to load and remove this screen
            StartCoroutine(RemoveLoadingScreen());
            enabled = false; // We don't need to run this script anymore
        }
    }

    IEnumerator RemoveLoadingScreen()
    {
        yield return new WaitForEndOfFrame();
        GameSettings.LoadingScreenIsActive = false;
        gameObject.BroadcastMessage("MSG_OnRemoveLoadingScreen");
    }
}
