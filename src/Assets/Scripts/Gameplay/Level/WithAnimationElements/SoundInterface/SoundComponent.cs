using UnityEngine;

[System.Serializable]
public class SoundGroup
{
	public AudioClip[] sounds;
}

// A bank of sounds in groups (a group id, often an enum cast to int, and an index in the group);
// each sound plays on an AudioSource of its own.
public class SoundComponent : MonoBehaviour
{
	public SoundGroup[] soundGroups = new SoundGroup[0];
	public float volume = 1;

	private AudioSource[][] sources;
	private AudioSource clipSource;
	private Animation animation_component_;

	void Awake()
	{
		sources = new AudioSource[soundGroups.Length][];
		for (int g = 0; g < soundGroups.Length; g++)
		{
			AudioClip[] sounds = soundGroups[g].sounds ?? new AudioClip[0];
			sources[g] = new AudioSource[sounds.Length];
			for (int i = 0; i < sounds.Length; i++)
			{
				sources[g][i] = gameObject.AddComponent<AudioSource>();
				sources[g][i].clip = sounds[i];
				sources[g][i].volume = volume;
			}
		}
		clipSource = gameObject.AddComponent<AudioSource>();
		clipSource.volume = volume;
	}

	private AudioSource Source(int groupID, int index)
	{
		if (sources == null || groupID < 0 || groupID >= sources.Length || index < 0 || index >= sources[groupID].Length)
			return null;
		return sources[groupID][index];
	}

	public void PlaySound(int groupID, int index = 0)
	{
		AudioSource source = Source(groupID, index);
		if (source != null)
			source.Play();
	}

	public void PlaySound(AudioClip clip)
	{
		clipSource.clip = clip;
		clipSource.Play();
	}

	public void StopSound(int groupID, int index = 0)
	{
		AudioSource source = Source(groupID, index);
		if (source != null)
			source.Stop();
	}

	public void StopAllSounds()
	{
		foreach (AudioSource source in GetComponents<AudioSource>())
			source.Stop();
	}

	public void PlayRandom(int groupID)
	{
		if (sources != null && groupID >= 0 && groupID < sources.Length && sources[groupID].Length > 0)
			PlaySound(groupID, Random.Range(0, sources[groupID].Length));
	}

	// The Animation whose events play these sounds.
	public void SetAnimationComponent(Animation animation)
	{
		animation_component_ = animation;
	}
}
