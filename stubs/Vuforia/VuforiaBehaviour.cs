// Stand-in for Vuforia's VuforiaBehaviour (AR camera library): marks the AR camera; the camera
// device and the tracking are the other stand-ins here.
using UnityEngine;

namespace Vuforia
{
	public class VuforiaBehaviour : MonoBehaviour
	{
	}
}
