using UnityEngine;
using System.Collections;

// A pooled sound: AudioHandler spawns it at an object and sets it up; it then runs on its own. It keeps itself in
// gc.soundHelperList while out of the pool, follows its object, slows with time, starts its playOnEnd sound when the
// clip nears its end, fades when asked, and goes back to the pool when done.
public class SoundHelper : MonoBehaviour
{
	GameController gc;

	public AudioSource audioSource;
	public GameObject go;
	public Transform tr;

	public string clipName = string.Empty;
	public PlayfieldObject playfieldObject;
	public int clipTicks;
	public float clipLength;
	public float playOnEndTime;
	public string playOnEnd = string.Empty;
	public string playOnStop = string.Empty;
	public float fadeOut = -1f;
	public bool stopOnDeath;
	public bool looping;
	public bool twoDSound;
	public bool noSlowdown;
	public float delayBeforeOthersCanPlay;
	public float originalPitch = 1f;
	public float originalVol = 1f;

	const float fadeTime = 0.5f;
	bool finishing;

	void Awake()
	{
		gc = GameController.gameController;
		go = gameObject;
		tr = transform;
		audioSource = GetComponent<AudioSource>();
		if (audioSource == null)
			audioSource = go.AddComponent<AudioSource>();
	}
//---

	// Out of the pool: a fresh sound, listed
	void OnEnable()
	{
		clipName = string.Empty;
		playfieldObject = null;
		clipTicks = 0;
		clipLength = 0f;
		playOnEndTime = 0f;
		playOnEnd = string.Empty;
		playOnStop = string.Empty;
		fadeOut = -1f;
		stopOnDeath = false;
		looping = false;
		twoDSound = false;
		noSlowdown = false;
		delayBeforeOthersCanPlay = 0f;
		originalPitch = 1f;
		originalVol = 1f;
		finishing = false;

		if (gc != null && !gc.soundHelperList.Contains(this))
			gc.soundHelperList.Add(this);
	}
//---

	// Back in the pool: the sound is no longer playing, it no longer answers for its clip or object, and it leaves the
	// list at the end of the frame, so that the loops that recycle it while walking the list miss no one.
	void OnDisable()
	{
		// AudioHandler's Stop/Fade took out the requested name (clipLength -1); the played clip's own name is taken
		// out here when that was another one, or when nobody took it out
		if (gc != null && gc.audioHandler != null && audioSource != null && (clipName != string.Empty || playfieldObject != null))
		{
			string clipKey = ClipKey();
			bool takenOut = clipLength == -1f && !finishing;
			if (!takenOut || clipKey != clipName)
			{
				gc.audioHandler.soundsPlaying.Remove(clipKey);
				gc.audioHandler.soundsPlayingRecently.Remove(clipKey);
			}
		}

		if (audioSource != null)
			audioSource.Stop();
		clipName = string.Empty;
		playfieldObject = null;
		stopOnDeath = false;
		clipLength = -1f;
		fadeOut = -1f;
		if (gc != null)
			gc.StartCoroutine(LeaveList());
	}
//---

	IEnumerator LeaveList()
	{
		yield return new WaitForEndOfFrame();
		if (!go.activeInHierarchy)
			gc.soundHelperList.Remove(this);
	}
//---

	void Update()
	{
		if (clipName == string.Empty && playfieldObject == null)
			return;

		float delta = Time.deltaTime;

		// Follow the object it plays for
		if (playfieldObject != null && !twoDSound && !gc.splitScreen)
			tr.position = playfieldObject.tr.position;

		// Slow down with time
		if (!twoDSound && !noSlowdown && Time.timeScale > 0f && Time.timeScale <= 1f)
			audioSource.pitch = originalPitch * Time.timeScale;

		if (delayBeforeOthersCanPlay > 0f)
			delayBeforeOthersCanPlay -= delta;

		// The next sound of a chain
		if (playOnEnd != string.Empty)
		{
			playOnEndTime -= delta;
			if (playOnEndTime <= 0f)
			{
				string nextClip = playOnEnd;
				playOnEnd = string.Empty;
				gc.audioHandler.Play(playfieldObject, nextClip);
			}
		}

		// Fading out, then stopped
		if (fadeOut >= 0f)
		{
			fadeOut += delta;
			audioSource.volume = originalVol * Mathf.Clamp01(1f - fadeOut / fadeTime);
			if (fadeOut >= fadeTime)
			{
				Finish();
				return;
			}
		}

		// The clip has run out
		if (!looping && clipLength >= 0f)
		{
			clipLength -= delta;
			if (clipLength <= 0f)
			{
				Finish();
				return;
			}
		}
	}
//---

	void LateUpdate()
	{
		clipTicks++;
	}
//---

	void Finish()
	{
		finishing = true;
		clipLength = -1f;
		go.Recycle();
	}
//---

	// The sound-table key of the clip playing (the resolved name, which may differ from the requested one).
	string ClipKey()
	{
		AudioClip requested;
		if (gc.audioHandler.audioClipDic.TryGetValue(clipName, out requested) && requested == audioSource.clip)
			return clipName;
		foreach (System.Collections.Generic.KeyValuePair<string, AudioClip> pair in gc.audioHandler.audioClipDic)
		{
			if (pair.Value == audioSource.clip)
				return pair.Key;
		}
		return clipName;
	}
}
