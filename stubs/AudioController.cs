// Stand-in for the audio toolkit plug-in (AudioController): no sound is made; it keeps which
// named audio items play and each category's volume.
using System.Collections.Generic;

public static class AudioController
{
	public static readonly HashSet<string> Playing = new HashSet<string>();
	public static readonly Dictionary<string, float> CategoryVolumes = new Dictionary<string, float>();

	public static void Play(string audioID) => Playing.Add(audioID);

	public static void Stop(string audioID) => Playing.Remove(audioID);

	public static void SetCategoryVolume(string name, float volume) => CategoryVolumes[name] = volume;
}
