// Stand-in for UnityEngine.Audio.AudioMixer: the mixer asset; the files only hold one in a field.
namespace UnityEngine.Audio
{
	public class AudioMixer : Object
	{
	}
}
