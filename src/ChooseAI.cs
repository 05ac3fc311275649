/*
 * Idles a character on a selection screen by picking random entries from a fixed clip list every
 * few seconds. An entry is either one looping clip or an "intro:loop" pair: the intro plays once
 * through PlayPreAnim, then the loop clip starts. While that runs, canNext blocks new picks. While
 * isCurrent is set, the "bark" and "backBD" intros also trigger sounds at fixed fractions of the
 * clip length. Update does nothing while MyGameData.type is non-zero and the location is
 * Locale.Prep.
 */
using UnityEngine;
using System.Collections;

public class ChooseAI : MonoBehaviour {
    private float preTime;
    private int preIdx;
    /// <summary>
    /// Seconds between picks: 3 at first, then re-drawn with Tool.Rdm(2f, 4f) after each pick.
    /// </summary>
    private float rdmStdTime = 3f;
    private bool canNext;
    /// <summary>
    /// Loop clip to start after the current intro ends.
    /// </summary>
    private string nextAI;
    private string[] chooseAI;
    private AudioSource audioSrc;

    /// <summary>
    /// 是否待在选择角色界面
    /// </summary>
    private bool isCurrent = false;
    /// <summary>
    /// Turning this on stops the choose sound, gives this object's AudioSource to SoundManager, and
    /// calls RandomAnim.
    /// </summary>
    public bool IsCurrent
    {
        set
        {
            isCurrent = value;
            if (value)
            {
                SoundManager.Instance.StopChooseAiSound();
                SoundManager.Instance.IAudioSource = audioSrc;
                RandomAnim();
            }
        }
    }

	public void Awake () {
        audioSrc = transform.Find("AudioObject").GetComponent<AudioSource>();
	}
	
	public void Start () {
        
		canNext = true;
		// An entry containing ':' is an intro clip followed by the loop clip.
		chooseAI = "stand,sitStart:sitLoop,shakehead:stand,fgt:stand,bark:stand,walk,getdownStart:getdownLoop".Split(',');
	}

    private void RandomAnim()
    {
        // Re-picks an index and clears the timer and the lock, but only while isCurrent is false.
        if (this.isCurrent) return;
        preIdx = CommonUtils.GetRandomInt(chooseAI.Length);
        preTime = 0f;
        canNext = true;
    }
	
	public void Update () {
	    if (DataFactory.MyGameData.type != 0 && Global.i.loc == Locale.Prep)
        {
            return;
        }
        // preTime starts at 0, so the first pick happens once Time.time passes 3 seconds.
        if (Time.time - preTime > rdmStdTime && canNext)
        {
            string aniName = chooseAI[preIdx];
            string[] anis = aniName.Split(':');
			if(anis.Length>1){
				nextAI=anis[1];
				StartCoroutine(PlayPreAnim( anis[0]));
				canNext = false;
			}else{
				PlayAnim( aniName,WrapMode.Loop);
				canNext = true;
			}
			preTime = Time.time;
			rdmStdTime = Tool.Rdm(2f,4f);
			// The next index is chosen now and used on the next expiry.
			preIdx = CommonUtils.GetRandomInt(chooseAI.Length);
        }
	}

	 private void PlayAnim(string animName, WrapMode wrapMode)
    {
        GetComponent<Animation>()[animName].wrapMode = wrapMode;
        GetComponent<Animation>().CrossFade(animName, 0.3f);
    }

    private IEnumerator PlayPreAnim(string animName)
    {
        PlayAnim(animName, WrapMode.Once);
        float len = GetComponent<Animation>().GetClip(animName).length;
		// Waiting 98% of the clip lets the loop cross-fade start before the intro ends.
		float waitTime = len*0.98f;
		float wait=0;
        if (isCurrent)
        {
            if (animName.Equals("bark"))
            {
                SoundManager.Instance.StopChooseAiSound();

                // The sounds fall at 10/73, 29/73 and 38/73 of the length; for example, a 2.19 s
                // clip gives 0.3 s, 0.87 s and 1.14 s. Subtracting 38/73 afterwards keeps the
                // total wait at 0.98 of the length.
                wait = (len * 10 / 73);
                yield return new WaitForSeconds(wait);
                SoundManager.Instance.PlaySound("bark");

                wait = (len * 19 / 73);
                yield return new WaitForSeconds(wait);
                SoundManager.Instance.PlaySound("bark");

                wait = (len * 9 / 73);
                yield return new WaitForSeconds(wait);
                SoundManager.Instance.PlaySound("bark2");
                
                waitTime -= (len * 38 / 73);
            }
            else if (animName.Equals("backBD"))
            {
                SoundManager.Instance.StopChooseAiSound();
                // A single "bark2" sounds at 49/90 of the length, and that time is taken off the
                // final wait.
                wait = (len * 49 / 90);
                yield return new WaitForSeconds(wait);
                SoundManager.Instance.PlaySound("bark2");
                waitTime -= (len * 49 / 90);
            }
        }

        yield return new WaitForSeconds(waitTime);

        // Starts the loop clip, reopens picking and restarts the timer.
        PlayAnim(nextAI, WrapMode.Loop);
        canNext = true;
        preTime = Time.time;
    }
}
