// Stand-in for UnityEngine.AudioClip: a sound, of which only the length (seconds) matters here. A clip loaded from
// a WAV file gets the length of its samples; a blank placeholder (missing asset) has length 0.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		public float length { get; internal set; }
	}
}
