// Stand-in for the standard assets' grayscale camera effect (UnityStandardAssets.ImageEffects):
// a behaviour on the camera that is only enabled or not.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
	public class Grayscale : MonoBehaviour
	{
	}
}
