/*
 * Shows the application version on the credits panel and closes the panel with a click sound.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CreditsPanelController : MonoBehaviour
{
    public Text versionText;

    void Start()
    {
        versionText.text = string.Format("Version {0}", Application.version);
    }

    public void OnButtonClose()
    {
        Singleton<UIManager>.Instance.CloseCredits();
        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.buttonClickSound);
    }
}
