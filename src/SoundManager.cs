/*
 * Plays the game's music and sound effects from one persistent object that other scripts reach
 * through the static instance. Music uses its own source and follows the saved music setting.
 * Every effect goes through PlayOneShot on the sound source and is skipped unless the saved sound
 * setting is 1. Both settings count as on while unset, because GetInt is given 1 as the default.
 * Effects backed by a clip array pick one entry at random on each call, single-clip effects always
 * play their clip, and every effect takes a volume scale that defaults to 1.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{

    /// <summary>
    /// Set by the first Awake; callers use SoundManager.instance directly, so this object must have
    /// woken before any of them plays a sound.
    /// </summary>
    [Header("Managers")]
    public static SoundManager instance;


    /// <summary>
    /// Effects share the first source, where PlayOneShot lets clips overlap without cutting each
    /// other off; the second holds the current music track.
    /// </summary>
    [Header("Audio Sources")]
    public AudioSource soundAudioSource;
    public AudioSource musicAudioSource;


    [Header("Tracks")]
    public AudioClip[] gamePlayMusic;
    public AudioClip mainMenuMusic;
    public AudioClip levelSelectionMusic;

    /// <summary>
    /// Every array read by a random-pick method needs at least one clip, since with an empty array
    /// Random.Range(0, 0) returns 0 and that index is out of range.
    /// </summary>
    [Header("Game Complete Sounds")]
    public AudioClip[] levelComplete;
    public AudioClip[] levelFail;


    [Header("Pop Ups")]
    public AudioClip[] popUp;
    public AudioClip[] popDown;

    [Header("UI Sounds")]
    public AudioClip[] buttons;
    public AudioClip[] coinsAdd;
    public AudioClip coinsCount;
    public AudioClip coinsThrough;
    public AudioClip[] coinsSubtract;
    public AudioClip[] clock;
    public AudioClip[] customerEnter;
    public AudioClip[] customerLeave;

    [Header ("Game Play Sounds")]
	public AudioClip itemCook;
	public AudioClip itemBurnt;
	public AudioClip[] trash;	
	public AudioClip itemPick;
	public AudioClip boiling;
	public AudioClip frying;
	public AudioClip[] itemPlaced;
	public AudioClip itemTap;
	public AudioClip[] itemUnlock;
	public AudioClip wrongPick;
	public AudioClip pouring;
	public AudioClip ovenDoorOpen;
	public AudioClip ovenDoorClose;
	public AudioClip oven;
	public AudioClip saucePouring;
	public AudioClip itemThrow;
	public AudioClip truck;
	public AudioClip typing;

    /// <summary>
    /// Six arrays, one per gender and mood, each read only by its own method below.
    /// </summary>
    [Header("Voice Overs")]
    public AudioClip[] maleWaiting;
    public AudioClip[] maleHappy;
    public AudioClip[] maleAngry;
    public AudioClip[] femaleWaiting;
    public AudioClip[] femaleHappy;
    public AudioClip[] femaleAngry;

    /// <summary>
    /// The first instance becomes the shared one and survives scene loads; the copy a scene brings
    /// when it loads again is destroyed.
    /// </summary>
    void Awake()
    {

        if (instance == null)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
            // Returning here keeps the duplicate from also being marked DontDestroyOnLoad while it
            // is destroyed.
            return;
        }

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Plays whatever clip the music source already holds, and only when the saved music setting is
    /// 1.
    /// </summary>
    public void playMusic()
    {
        if (PlayerPrefs.GetInt(GameConstants.musicStatus, 1) == 1)
        {
            musicAudioSource.Play();
        }
    }

    /// <summary>
    /// The clip is assigned even when music is off, so a later playMusic call starts this track.
    /// </summary>
    public void changeTrack(AudioClip track)
    {
        musicAudioSource.clip = track;
        playMusic();
    }

    /// <summary>
    /// Stops the music regardless of the saved setting.
    /// </summary>
    public void stopMusic()
    {
        musicAudioSource.Stop();
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so with three clips temp is 0, 1 or 2 and
    /// each clip can play.
    /// </summary>
    public void levelCompleteSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, levelComplete.Length);
            soundAudioSource.PlayOneShot(levelComplete[temp], volume);
        }
    }

    public void levelFailSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, levelFail.Length);
            soundAudioSource.PlayOneShot(levelFail[temp], volume);
        }
    }

    public void popUpSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, popUp.Length);
            soundAudioSource.PlayOneShot(popUp[temp], volume);
        }
    }

    public void popDownSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, popDown.Length);
            soundAudioSource.PlayOneShot(popDown[temp], volume);
        }
    }

    public void buttonsSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, buttons.Length);
            soundAudioSource.PlayOneShot(buttons[temp], volume);
        }
    }

    public void coinsAddSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, coinsAdd.Length);
            soundAudioSource.PlayOneShot(coinsAdd[temp], volume);
        }
    }

    public void coinsSubtractSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, coinsSubtract.Length);
            soundAudioSource.PlayOneShot(coinsSubtract[temp], volume);
        }
    }

    public void clockSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, clock.Length);
            soundAudioSource.PlayOneShot(clock[temp], volume);
        }
    }

    public void customerEnterSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, customerEnter.Length);
            soundAudioSource.PlayOneShot(customerEnter[temp], volume);
        }
    }

    public void customerLeaveSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, customerLeave.Length);
            soundAudioSource.PlayOneShot(customerLeave[temp], volume);
        }
    }

    /// <summary>
    /// Uses the single coinsCount clip, so there is no random pick.
    /// </summary>
    public void coinsCountSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {

            soundAudioSource.PlayOneShot(coinsCount, volume);
        }
    }

    /// <summary>
    /// Each gender-and-mood pair has its own method and array; nothing here chooses between them.
    /// </summary>
    public void maleWaitingSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, maleWaiting.Length);
            soundAudioSource.PlayOneShot(maleWaiting[temp], volume);
        }
    }

    public void maleHappySound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, maleHappy.Length);
            soundAudioSource.PlayOneShot(maleHappy[temp], volume);
        }
    }


    public void maleAngrySound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, maleAngry.Length);
            soundAudioSource.PlayOneShot(maleAngry[temp], volume);
        }
    }


    public void femaleWaitingSound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, femaleWaiting.Length);
            soundAudioSource.PlayOneShot(femaleWaiting[temp], volume);
        }
    }

    public void femaleHappySound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, femaleHappy.Length);
            soundAudioSource.PlayOneShot(femaleHappy[temp], volume);
        }
    }


    public void femaleAngrySound(float volume = 1)
    {
        if (PlayerPrefs.GetInt(GameConstants.soundStatus, 1) == 1)
        {
            int temp = Random.Range(0, femaleAngry.Length);
            soundAudioSource.PlayOneShot(femaleAngry[temp], volume);
        }
    }

	/// <summary>
	/// From here most gameplay effects use one clip each; only itemUnlock, trash and itemPlaced
	/// pick at random.
	/// </summary>
	public void itemCookSound(float volume = 1) {
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot(itemCook,volume);
		}
	}

	public void itemBurntSound(float volume = 1) {
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot(itemBurnt,volume);
		}
	}

	public void itemPickSound(float volume = 1) {
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot(itemPick,volume);
		}
	}

	public void itemUnlockSound(float volume = 1) {
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int temp = Random.Range (0, itemUnlock.Length);
			soundAudioSource.PlayOneShot (itemUnlock [temp], volume);
		}
	}

	/// <summary>
	/// PlateManager and StoveManager call this at volume 1 after an item is placed.
	/// </summary>
	public void itemTapSound(float volume = 1) {
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			soundAudioSource.PlayOneShot (itemTap, volume);
		}
	}

	public void trashSound(float volume = 1) {
		if (PlayerPrefs.GetInt (GameConstants.soundStatus, 1) == 1) {
			int temp = Random.Range (0, trash.Length);
			soundAudioSource.PlayOneShot (trash [temp], volume);
		}
	}

	public void wrongPickSound(float volume = 1) {
		if(PlayerPrefs.GetInt (GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot (wrongPick,volume);
		}
	}

	public void pouringSound(float volume = 1) {
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot(pouring,volume);
		}
	}

	public void ovenDoorOpenSound(float volume = 1) {
		if(PlayerPrefs.GetInt (GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot (ovenDoorOpen,volume);
		}
	}

	public void ovenDoorCloseSound(float volume = 1) {
		if(PlayerPrefs.GetInt (GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot (ovenDoorClose,volume);
		}
	}

	public void ovenSound(float volume = 1) {
		if(PlayerPrefs.GetInt (GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot (oven,volume);
		}
	}

	public void saucePouringSound(float volume = 1) {
		if(PlayerPrefs.GetInt (GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot (saucePouring,volume);
		}
	}


	public void itemThrowSound(float volume = 1) {
		if(PlayerPrefs.GetInt (GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot (itemThrow,volume);
		}
	}

	/// <summary>
	/// Picks one placement clip at random on each call.
	/// </summary>
	public void itemPlacedSound(float volume = 1) {
		if(PlayerPrefs.GetInt (GameConstants.soundStatus,1)==1) {
			int temp = Random.Range(0,itemPlaced.Length);
			soundAudioSource.PlayOneShot(itemPlaced[temp],volume);
		}
	}

	public void truckSound(float volume = 1) {
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot(truck,volume);
		}
	}

	/// <summary>
	/// PlayOneShot has no loop option, so frying plays once per call; boiling below behaves the
	/// same.
	/// </summary>
	public void fryingSound(float volume = 1){
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot(frying,volume);
		}
	}

	public void boilingSound(float volume = 1){
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot(boiling,volume);
		}
	}

	public void coinsThroughSound(float volume = 1){
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot(coinsThrough,volume);
		}
	}

	public void typingSound(float volume = 1){
		if(PlayerPrefs.GetInt(GameConstants.soundStatus,1)==1) {
			soundAudioSource.PlayOneShot(typing,volume);
		}
	}

   

}
