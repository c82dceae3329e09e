/*
 * Moves any player or enemy that enters the trigger to a stored position and plays a sound; the
 * destination is set from outside through SetTeleportedPosition.
 */
using UnityEngine;

public class Teleport : MonoBehaviour
{
    Vector3 teleportedPosition;

    public void SetTeleportedPosition(Vector3 pos)
    {
        teleportedPosition = pos;
    }

    public Vector3 GetTeleportedPosition()
    {
        return teleportedPosition;
    }

    protected virtual void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" ||
            other.tag == "Enemy")
        {
            // This is a local position, taken relative to the entering object's parent.
            other.transform.localPosition = teleportedPosition;
            Singleton<SoundManager>.Instance.PlaySfx( Singleton<SoundManager>.Instance.buttonMoveSound);
        }
    }
}
