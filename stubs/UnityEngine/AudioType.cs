// Stand-in for UnityEngine.AudioType: the encoding of a sound file.
namespace UnityEngine
{
	public enum AudioType
	{
		UNKNOWN = 0,
		WAV = 20
	}
}
