using UnityEngine;

/// <summary>
/// Pressure plate: pressed while a player or wood box is inside the trigger, raised when the
/// last one leaves.
/// </summary>
public class Switch : MonoBehaviour
{
    public Transform switchBase;
    public Transform switchButton;

    private int numOccupants;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Player" || other.tag == "WoodBox")
        {
            numOccupants++;
            PushDown();
        }
    }

    void OnTriggerExit(Collider other)
    {
        // The button rises only when the last player or box has left.
        if ((other.tag == "Player" || other.tag == "WoodBox") && --numOccupants == 0)
        {
            ReleaseUp();
        }
    }

    void PushDown()
    {
        float scale = 0.05f;
        // With scale 0.05 the button drops to -0.298 and the base to -0.099.
        switchButton.localPosition = new Vector3(0, -6f * scale + 0.002f, 0);
        switchBase.localPosition = new Vector3(0, -2f * scale + 0.001f, 0);

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.pickupCoinSound);
    }

    void ReleaseUp()
    {
        switchBase.localPosition = Vector3.zero;
        switchButton.localPosition = Vector3.zero;

        Singleton<SoundManager>.Instance.PlaySfx(Singleton<SoundManager>.Instance.pickupCoinSound);
    }
}
