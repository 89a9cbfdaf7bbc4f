/*
 * Plays short sound effects and creature cries through a single AudioSource that survives scene
 * loads, using PlayOneShot so that several effects can overlap. Most public methods play one fixed
 * clip, while the string overload of _Cry_Pony chooses a cry by matching substrings of its
 * argument. As in the background-music class, Start uses a shared Globals counter so that only the
 * first instance survives. Mute and Volume act on the whole source, so they affect every effect it
 * plays.
 */
using UnityEngine;

public class Audio_SFX : MonoBehaviour
{
	/// <summary>
	/// Assigned in Start, and every play method relies on it, so none of them should be called
	/// before this object's Start has run.
	/// </summary>
	AudioSource sfx;
	public AudioClip btn_Normal;
	public AudioClip btn_Pop;
	public AudioClip btn_Start;
	public AudioClip btn_Cancel;
	public AudioClip btn_NextMoves;
	public AudioClip jng_Save;
	public AudioClip bat_HitCritical;
	public AudioClip bat_HitSuper;
	public AudioClip bat_HitWeak;
	public AudioClip bat_HitMiss;
	public AudioClip bat_HypeSlash;
	public AudioClip bat_MaladyBurn;
	public AudioClip bat_MaladyDaze;
	public AudioClip pony_Hurt;
	public AudioClip pony_Hype;
	public AudioClip pony_Swap;
	public AudioClip wld_Check;
	public AudioClip wld_Purchase;
	public AudioClip wld_Activate;
	public AudioClip mov_Absorb;
	public AudioClip mov_BuffUp;
	public AudioClip mov_DarkVoid;
	public AudioClip mov_ExplosionDeep;
	public AudioClip mov_ExplosionRumble;
	public AudioClip mov_ExplosionSharp;
	public AudioClip mov_ExplosionUp;
	public AudioClip mov_FireSpawn;
	public AudioClip mov_GroundBurst;
	public AudioClip mov_Hurt;
	public AudioClip mov_HurtCut;
	public AudioClip mov_HurtRumble;
	public AudioClip mov_HurtSlash;
	public AudioClip mov_HurtTackle;
	public AudioClip mov_LaserRapid;
	public AudioClip mov_Ringing;
	public AudioClip mov_Shock;
	public AudioClip mov_ShockStatic;
	public AudioClip mov_Slime;
	public AudioClip mov_WaterSplash;
	public AudioClip cry_Pony;
	public AudioClip cry_Simber;
	public AudioClip cry_Simber_U;
	public AudioClip cry_Simber_KO;
	public AudioClip cry_Orscina;
	public AudioClip cry_Orscina_U;
	public AudioClip cry_Orscina_KO;
	public AudioClip cry_Thestra;
	public AudioClip cry_Thestra_U;
	public AudioClip cry_Thestra_KO;
	public AudioClip cry_Xenoir;
	public AudioClip cry_Xenoir_U;
	public AudioClip cry_Xenoir_KO;
	public AudioClip cry_SweetBot;
	public AudioClip cry_SweetBot_U;
	public AudioClip cry_SweetBot_KO;
	public AudioClip cry_Vinerva;
	public AudioClip cry_Vinerva_U;
	public AudioClip cry_Vinerva_KO;
	// Use this for initialization
	void Awake()
	{
		DontDestroyOnLoad(this.gameObject);
	}
	void Start ()
	{
		sfx = GetComponent<AudioSource>();
		// The first instance raises the counter to 1 and stays. A later copy sees 2, undoes its
		// own increment so the count again reflects only the survivor, and then destroys its own
		// GameObject.
		Globals.sfxCount++;
		if(Globals.sfxCount > 1)
		{
			Globals.sfxCount--;
			Destroy(gameObject);
		}
		// Destroy only takes effect at the end of the frame, so this line still runs on a copy
		// that is about to be removed.
		sfx.loop = false;
	}

	// Update is called once per frame
	void Update ()
	{

	}
	
	public void Mute()
	{
		// Toggles rather than sets, so a caller has to know the current state to tell which way a
		// given call will switch it.
		sfx.mute = !sfx.mute;
	}
	public void Volume(float vol)
	{
		sfx.volume = vol;
	}

	//Event Calls
	public void _Btn_Normal()
	{
		// PlayOneShot neither replaces the source's clip nor stops sounds that are already
		// playing, so rapid button presses layer on top of each other instead of cutting each
		// other off.
		sfx.PlayOneShot(btn_Normal);
	}
	public void _Btn_Pop()
	{
		sfx.PlayOneShot(btn_Pop);
	}
	public void _Btn_Start()
	{
		sfx.PlayOneShot(btn_Start);
	}
	public void _Btn_Cancel()
	{
		sfx.PlayOneShot(btn_Cancel);
	}
	public void _Btn_NextMoves()
	{
		sfx.PlayOneShot(btn_NextMoves);
	}
	public void _Jng_Save()
	{
		sfx.PlayOneShot(jng_Save);
	}
	public void _Bat_HitCritical()
	{
		sfx.PlayOneShot(bat_HitCritical);
	}
	public void _Bat_HitSuper()
	{
		sfx.PlayOneShot(bat_HitSuper);
	}
	public void _Bat_HitWeak()
	{
		sfx.PlayOneShot(bat_HitWeak);
	}
	public void _Bat_HitMiss()
	{
		sfx.PlayOneShot(bat_HitMiss);
	}
	public void _Bat_Hype()
	{
		sfx.PlayOneShot(bat_HypeSlash);
	}
	public void _Bat_MaladyBurn()
	{
		sfx.PlayOneShot(bat_MaladyBurn);
	}
	public void _Bat_MaladyDaze()
	{
		sfx.PlayOneShot(bat_MaladyDaze);
	}
	public void _Pony_Hurt()
	{
		sfx.PlayOneShot(pony_Hurt);
	}
	public void _Pony_Hype()
	{
		sfx.PlayOneShot(pony_Hype);
	}
	public void _Pony_Swap()
	{
		sfx.PlayOneShot(pony_Swap);
	}
	public void _Wld_Check()
	{
		sfx.PlayOneShot(wld_Check);
	}
	public void _Wld_Purchase()
	{
		sfx.PlayOneShot(wld_Purchase);
	}
	public void _Wld_Activate()
	{
		sfx.PlayOneShot(wld_Activate);
	}
	public void _Mov_Absorb()
	{
		sfx.PlayOneShot(mov_Absorb);
	}
	public void _Mov_BuffUp()
	{
		sfx.PlayOneShot(mov_BuffUp);
	}
	public void _Mov_DarkVoid()
	{
		sfx.PlayOneShot(mov_DarkVoid);
	}
	public void _Mov_ExplosionDeep()
	{
		sfx.PlayOneShot(mov_ExplosionDeep);
	}
	public void _Mov_ExplosionRumble()
	{
		sfx.PlayOneShot(mov_ExplosionRumble);
	}
	public void _Mov_ExplosionSharp()
	{
		sfx.PlayOneShot(mov_ExplosionSharp);
	}
	public void _Mov_ExplosionUp()
	{
		sfx.PlayOneShot(mov_ExplosionUp);
	}
	public void _Mov_FireSpawn()
	{
		sfx.PlayOneShot(mov_FireSpawn);
	}
	public void _Mov_GroundBurst()
	{
		sfx.PlayOneShot(mov_GroundBurst);
	}
	public void _Mov_Hurt()
	{
		sfx.PlayOneShot(mov_Hurt);
	}
	public void _Mov_HurtCut()
	{
		sfx.PlayOneShot(mov_HurtCut);
	}
	public void _Mov_HurtRumble()
	{
		sfx.PlayOneShot(mov_HurtRumble);
	}
	public void _Mov_HurtSlash()
	{
		sfx.PlayOneShot(mov_HurtSlash);
	}
	public void _Mov_HurtTackle()
	{
		sfx.PlayOneShot(mov_HurtTackle);
	}
	public void _Mov_LaserRapid()
	{
		sfx.PlayOneShot(mov_LaserRapid);
	}
	public void _Mov_Ringing()
	{
		sfx.PlayOneShot(mov_Ringing);
	}
	public void _Mov_Shock()
	{
		sfx.PlayOneShot(mov_Shock);
	}
	public void _Mov_ShockStatic()
	{
		sfx.PlayOneShot(mov_ShockStatic);
	}
	public void _Mov_Slime()
	{
		sfx.PlayOneShot(mov_Slime);
	}
	public void _Mov_WaterSplash()
	{
		sfx.PlayOneShot(mov_WaterSplash);
	}
	public void _Cry_Pony()
	{
		// Plays the generic cry; the string overload falls back to this same clip when no species
		// name matches.
		sfx.PlayOneShot(cry_Pony);
	}
	/// <summary>
	/// Checks species in a fixed order (Simber, Orscina, Thestra, Xenoir, Sweet-Bot, Vinerva) and
	/// stops at the first one whose name followed by an underscore appears anywhere in p. The match
	/// is case-sensitive, and p must not be null because Contains is called on it.
	/// </summary>
	public void _Cry_Pony(string p)
	{
		if(p.Contains("Simber_"))
		{
			// Within a species, "_Ultra" is checked before "_KO", so "Simber_Ultra_KO" plays
			// cry_Simber_U, "Simber_KO" plays cry_Simber_KO, and "Simber_Base" plays cry_Simber.
			if(p.Contains("_Ultra"))
			{
				sfx.PlayOneShot(cry_Simber_U);
			}
			else if(p.Contains("_KO"))
			{
				sfx.PlayOneShot(cry_Simber_KO);
			}
			else
			{
				sfx.PlayOneShot(cry_Simber);
			}
		}
		else if(p.Contains("Orscina_"))
		{
			if(p.Contains("_Ultra"))
			{
				sfx.PlayOneShot(cry_Orscina_U);
			}
			else if(p.Contains("_KO"))
			{
				sfx.PlayOneShot(cry_Orscina_KO);
			}
			else
			{
				sfx.PlayOneShot(cry_Orscina);
			}
		}
		else if(p.Contains("Thestra_"))
		{
			if(p.Contains("_Ultra"))
			{
				sfx.PlayOneShot(cry_Thestra_U);
			}
			else if(p.Contains("_KO"))
			{
				sfx.PlayOneShot(cry_Thestra_KO);
			}
			else
			{
				sfx.PlayOneShot(cry_Thestra);
			}
		}
		else if(p.Contains("Xenoir_"))
		{
			if(p.Contains("_Ultra"))
			{
				sfx.PlayOneShot(cry_Xenoir_U);
			}
			else if(p.Contains("_KO"))
			{
				sfx.PlayOneShot(cry_Xenoir_KO);
			}
			else
			{
				sfx.PlayOneShot(cry_Xenoir);
			}
		}
		else if(p.Contains("Sweet-Bot_"))
		{
			// The text matched for this branch is "Sweet-Bot_" with a hyphen, while the clip
			// fields are named SweetBot, so an argument such as "SweetBot_KO" matches no species
			// and plays the generic cry.
			if(p.Contains("_Ultra"))
			{
				sfx.PlayOneShot(cry_SweetBot_U);
			}
			else if(p.Contains("_KO"))
			{
				sfx.PlayOneShot(cry_SweetBot_KO);
			}
			else
			{
				sfx.PlayOneShot(cry_SweetBot);
			}
		}
		else if(p.Contains("Vinerva_"))
		{
			if(p.Contains("_Ultra"))
			{
				sfx.PlayOneShot(cry_Vinerva_U);
			}
			else if(p.Contains("_KO"))
			{
				sfx.PlayOneShot(cry_Vinerva_KO);
			}
			else
			{
				sfx.PlayOneShot(cry_Vinerva);
			}
		}
		else
		{
			// Any name not checked above, or a listed name without its trailing underscore such as
			// "Thestra" on its own, ends up here and plays the generic cry.
			sfx.PlayOneShot(cry_Pony);
		}

	}
}
