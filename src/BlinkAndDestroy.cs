/*
 * Counts the time since the object began updating, leaves the renderer visible for
 * startWaitDuration seconds, and flickers it for blinkDuration seconds. After that it destroys the
 * object.
 */
using UnityEngine;

public class BlinkAndDestroy : MonoBehaviour {

    public float startWaitDuration = 5.0f;
    public float blinkOnRate = 0.3f;
    public float blinkOffRate = 0.1f;
    public float blinkDuration = 2.0f;
    public Renderer meshRenderer;

    float actionDuration = 0.0f;

    void Update()
    {
        if (actionDuration > startWaitDuration && actionDuration <= startWaitDuration + blinkDuration)
        {
            // Phase comes from global fixed time: in each 0.3 s period at the defaults, the mesh
            // is hidden for the first 0.1 s and shown for the remaining 0.2 s.
            if (Time.fixedTime % blinkOnRate < blinkOffRate)
            {
                meshRenderer.enabled = false;
            }
            else
            {
                meshRenderer.enabled = true;
            }
        }
        else if (actionDuration > startWaitDuration + blinkDuration)
        {
            Destroy(gameObject);
        }

        actionDuration += Time.deltaTime;
    }

}
