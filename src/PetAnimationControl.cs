/*
 * Cycles a pet's sprite animation through three states, stepping the state machine every sixth
 * frame. Each state swaps the UISpriteAnimation name prefix to its clip and waits for the clip to
 * finish. Idle2 plays once with the pet's sound and then hands over to Idle1. Idle1 repeats until
 * its counter passes 10 and returns to Idle2, and Skill returns to Idle1. ChangePetAnim and
 * ChangePetAnimIdel2 force the Skill or Idle2 state from outside.
 */
using UnityEngine;

public class PetAnimationControl : MonoBehaviour {

    private UISpriteAnimation PetAnim;
    public string Pet_id;

    public PetAnimaitonState PetAnimState;

    private string Pet_idle1_name;
    private string Pet_idle2_name;
    private string Pet_shifa_name;

	public WinningConditions wc;

    private int idel_play_num = 0;

	public AudioPlayer ap;

	private bool PetSoundIsPlayed = false;
	private int PetSoundId;
    // Use this for initialization
    void Start ()
    {
		// Pet_id is a 1-based numeric string, so pet "3" uses PetSounds index 2.
		PetSoundId = int.Parse(Pet_id)-1;
        PetAnim = this.gameObject.GetComponent<UISpriteAnimation>();
        Pet_idle1_name = "chongwu" + Pet_id + "_idle1_";
        Pet_idle2_name = "chongwu" + Pet_id + "_idle2_";
        Pet_shifa_name = "chongwu" + Pet_id + "_shifa_";
        PetAnimState = PetAnimaitonState.Idle2;
    }

    // Update is called once per frame
    void Update ()
    {
        if (Time.frameCount % 6 == 0)
            AnimationStateMachine(PetAnimState);
    }

    public void AnimationStateMachine(PetAnimaitonState state)
    {
        switch (state)
        {
            case PetAnimaitonState.Idle1:
                playIdle1Anim();
                break;
            case PetAnimaitonState.Idle2:
                playIdle2Anim();
                break;
            case PetAnimaitonState.Skill:
                playSkillAnim();
                break;
            default:
                playIdle1Anim();
                break;
        }
    }

    public void  playIdle1Anim()
    {
        if (PetAnim.namePrefix == Pet_idle1_name)
        {
            if (!PetAnim.isPlaying)
            {
                // The first tick in Idle1 only sets the prefix, and later ticks replay the clip.
                // Because Idle2 resets the counter to 0, Idle1 plays 11 times (counts 0 to 10)
                // before going back to Idle2.
                if (idel_play_num > 10)
                {
                    PetAnimState = PetAnimaitonState.Idle2;
                }
                else
                {
                    idel_play_num++;
                    PetAnim.Play();
                }
            }
        }
        else
        {
            PetAnim.namePrefix = Pet_idle1_name;
        }
    }

    public void playIdle2Anim()
    {
        if (PetAnim.namePrefix == Pet_idle2_name)
        {
			// PetSoundIsPlayed lets the sound fire once per Idle2 pass and is cleared when Idle2
			// ends; once the player has won, no sound plays.
			if (ap != null && !PetSoundIsPlayed) {
				PetSoundIsPlayed = true;
				if (wc == null || !wc.isPlayerWon ())
					ap.PetSounds [PetSoundId].play_withoutGM (ap);
			}

			if (!PetAnim.isPlaying) {
                idel_play_num = 0;
                PetAnimState = PetAnimaitonState.Idle1;
				PetSoundIsPlayed = false;

			}
        }
        else
        {
            PetAnim.namePrefix = Pet_idle2_name;
            PetAnim.Play();
        }
    }

    public void playSkillAnim()
    {
        if (PetAnim.namePrefix == Pet_shifa_name)
        {
            // Without a WinningConditions reference, the skill state ends on the next update tick
            // after its clip starts.
            if (wc == null || !PetAnim.isPlaying)
                PetAnimState = PetAnimaitonState.Idle1;
        }
        else
        {
            PetAnim.namePrefix = Pet_shifa_name;
            PetAnim.Play();
        }
    }

	public void ChangePetAnim()
	{
		// Needs wc and ap to be set; the state machine starts the skill clip on its next tick.
		if (!wc.isPlayerWon())
			ap.PetSounds[PetSoundId].play_withoutGM(ap);
		PetAnimState = PetAnimaitonState.Skill;
	}

	public void ChangePetAnimIdel2(){
		PetAnimState = PetAnimaitonState.Idle2;
	}

	public void PlayPetFlySound(){
		ap.pet_fly.play_withoutGM (ap);
	}
}
