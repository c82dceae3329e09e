/*
 * Bounces the logo into place over two seconds, then switches to the scene at build index 1.
 */
using UnityEngine;
using DG.Tweening;

public class LoadingScene : MonoBehaviour {

  public Transform logo;

  void Start() {

    var runDuration = 2.0f;

    logo.DOLocalMoveY(16, runDuration).SetEase(Ease.InOutElastic).From().OnComplete(delegate () {

      GetComponent<SceneLoader>().SwitchToScene(1);
    });

  }

  void Update() {

  }

}
