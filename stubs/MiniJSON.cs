// Stand-in for the push plug-in's JSON namespace (OneSignalPush.MiniJSON): the game only names it
// in a using and calls none of it; the empty class gives the namespace a type, so it exists.
namespace OneSignalPush.MiniJSON
{
	public static class Json
	{
	}
}
