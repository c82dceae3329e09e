/*
 * Shake records the current pose and sets the intensity to 0.2. Update then jitters position
 * within a sphere of that radius and offsets each rotation component by up to a fifth of the
 * intensity. The intensity drops by 0.01 every frame, and the recorded pose is restored when it
 * reaches zero.
 */
using UnityEngine;

public class CameraShake : MonoBehaviour
{
    Vector3 originPosition;
    Quaternion originRotation;
    float shake_decay;
    float shake_intensity;

    // Update is called once per frame
    void Update()
    {
        if (shake_intensity > 0)
        {
            transform.position = originPosition + Random.insideUnitSphere * shake_intensity;
            transform.rotation = new Quaternion(
            originRotation.x + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.y + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.z + Random.Range(-shake_intensity, shake_intensity) * .2f,
            originRotation.w + Random.Range(-shake_intensity, shake_intensity) * .2f);
            // The decay is applied per frame rather than per second, so a shake lasts 20 frames
            // whatever the frame rate.
            shake_intensity -= shake_decay;
            if (shake_intensity <= 0)
            {
                transform.position = originPosition;
                transform.rotation = originRotation;
            }
        }
    }

    public void Shake()
    {
        originPosition = transform.position;
        originRotation = transform.rotation;
        shake_intensity = .2f;
        shake_decay = 0.01f;
    }
}
