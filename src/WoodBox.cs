/*
 * Shows a box with the on-switch material while it overlaps any switch trigger.
 */
using UnityEngine;

public class WoodBox : MonoBehaviour
{
    public Material normalMaterial;
    public Material onSwitchMaterial;
    /// <summary>
    /// Counts overlapping switches, so leaving one of two keeps the on-switch material.
    /// </summary>
    int touchingCount = 0;

    void OnTriggerEnter(Collider other)
    {
        if (other.tag == "Switch")
        {
            GetComponentInChildren<MeshRenderer>().material = onSwitchMaterial;
            touchingCount += 1;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (other.tag == "Switch")
        {
            touchingCount -= 1;

            if (touchingCount <= 0)
            {
                GetComponentInChildren<MeshRenderer>().material = normalMaterial;
            }
        }
    }
}
