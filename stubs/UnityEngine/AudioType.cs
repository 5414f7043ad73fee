// Stand-in for UnityEngine.AudioType: the encoding of a sound file.
namespace UnityEngine
{
	public enum AudioType
	{
		WAV = 20
	}
}
