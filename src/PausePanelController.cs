/*
 * Resumes the game when a touch begins on, or a Fire1 press lands on, a collider whose object
 * shares this panel's name. A raycast from the main camera finds that collider. A separate tap
 * handler resumes the game and also closes the pause panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PausePanelController : MonoBehaviour {

    void Update() {
        // Only the first touch is checked, and only in the frame where it begins.
        if (Input.touchCount > 0) {
            if (Input.GetTouch(0).phase == TouchPhase.Began) {
                Ray ray = Camera.main.ScreenPointToRay(Input.GetTouch(0).position);
                RaycastHit hit;
                if (Physics.Raycast(ray, out hit)) {
                    // Matching is by name, so any hit object with the same name also resumes the
                    // game.
                    if (hit.transform.gameObject.name == gameObject.name) {
                        Singleton<GameManager>.Instance.ResumeGame();
                    }
                }
            }
        }

        // The mouse path repeats the touch check using the cursor position.
        if (Input.GetButtonDown("Fire1")) {
            Ray rayMouse = Camera.main.ScreenPointToRay(Input.mousePosition);
            RaycastHit hitMouse;
            if (Physics.Raycast(rayMouse, out hitMouse)) {
                if (hitMouse.transform.gameObject.name == gameObject.name) {
                    Singleton<GameManager>.Instance.ResumeGame();
                }
            }
        }
    }

    public void OnButtonOptions() {
        Singleton<UIManager>.Instance.ShowOptions();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }

    /// <summary>
    /// Unlike the raycast path, this also closes the pause panel through the UI manager.
    /// </summary>
    public void OnTapToResume() {
        Singleton<GameManager>.Instance.ResumeGame();
        Singleton<UIManager>.Instance.ClosePause();
        Debug.Log("Playing Screen");
    }
}
