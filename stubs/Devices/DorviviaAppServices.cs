// Stand-in for the DorviviaAppServices plug-in, a licence and device-authorisation service: it
// always refuses, so no device is exempt from the authorisation check.
public static class DorviviaAppServices
{
	public static bool IsExempt { get { return false; } }
}
