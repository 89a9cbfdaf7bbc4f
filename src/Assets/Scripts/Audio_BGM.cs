/*
 * Plays one looping background track at a time through a single AudioSource on this object, which
 * survives scene loads. Each public event call swaps in one of the assigned clips and restarts
 * playback. Start uses a shared Globals counter so that only the first instance survives; a later
 * copy is destroyed and the music that is already playing is left alone.
 */
using UnityEngine;

public class Audio_BGM : MonoBehaviour
{
	AudioSource bgm;
	public AudioClip menu_Title;
	public AudioClip battle_Wild;
	public AudioClip battle_Trainer;
	public AudioClip battle_Paragon;
	public AudioClip battle_ParagonExec;
	public AudioClip battle_PrimeChamp;
	public AudioClip battle_Victory;
	public AudioClip world_Meadow;
	public AudioClip world_Cave;
	public AudioClip town_Honeydew;
	public AudioClip event_Panic;
	// Use this for initialization
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	void Start ()
	{
		// Loop is set once here and applies to every clip swapped in later, so each track repeats
		// until another event call or Stop replaces it.
		bgm = GetComponent<AudioSource>();
		bgm.loop = true;
		Globals.bgmCount++;
		if(Globals.bgmCount > 1)
		{
			Globals.bgmCount--;
			Destroy(gameObject);
		}
	}
	
	// Update is called once per frame
	void Update ()
	{

	}

	public void Mute()
	{
		bgm.mute = !bgm.mute;
	}
	public void Stop()
	{
		bgm.Stop();
	}
	public void Volume(float vol)
	{
		bgm.volume = vol;
	}

	//Event Calls
	public void _Menu_Title()
	{
		// Assigning a clip and calling Play starts the track from its beginning, even if that same
		// clip was already playing.
		bgm.clip = menu_Title;
		bgm.Play();
	}
	public void _Battle_Wild()
	{
		bgm.clip = battle_Wild;
		bgm.Play();
	}
	public void _Battle_Trainer()
	{
		bgm.clip = battle_Trainer;
		bgm.Play();
	}
	public void _Battle_Paragon()
	{
		bgm.clip = battle_Paragon;
		bgm.Play();
	}
	public void _Battle_ParagonExec()
	{
		bgm.clip = battle_ParagonExec;
		bgm.Play();
	}
	public void _Battle_PrimeChamp()
	{
		bgm.clip = battle_PrimeChamp;
		bgm.Play();
	}
	public void _Battle_Victory()
	{
		bgm.clip = battle_Victory;
		bgm.Play();
	}
	public void _World_Meadow()
	{
		bgm.clip = world_Meadow;
		bgm.Play();
	}
	public void _World_Cave()
	{
		bgm.clip = world_Cave;
		bgm.Play();
	}
	public void _Town_Honeydew()
	{
		bgm.clip = town_Honeydew;
		bgm.Play();
	}
	public void _Event_Panic()
	{
		bgm.clip = event_Panic;
		bgm.Play();
	}
}
