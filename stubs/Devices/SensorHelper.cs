// Stand-in for the SensorHelper plug-in (a device's rotation sensor): the rotation is the device
// attitude the host sets on Input.gyro; gotFirstValue once it has one.
using UnityEngine;

public static class SensorHelper
{
	public static void ActivateRotation() { Input.gyro.enabled = true; }

	public static bool gotFirstValue { get { return Input.gyro.enabled && Input.gyro.hasReading; } }

	public static Quaternion rotation { get { return Input.gyro.attitude; } }
}
