// Stand-in for the Android system bar plug-in (DisableSystemUI): a device; it records that the
// navigation bar is hidden.
public static class DisableSystemUI
{
	public static bool NavigationBarHidden;

	public static void DisableNavUI() => NavigationBarHidden = true;
}
