// Stand-in for UnityEngine.Audio.AudioMixerGroup: a mixer channel an AudioSource is routed to; a name only.
namespace UnityEngine.Audio
{
	public class AudioMixerGroup : Object
	{
	}
}
