/*
 * Every frame, mirrors the playing state of clips on the UI model's Animation (mAnim) onto this
 * object's own Animation, only for clip names both have. The own Animation is fetched at Start,
 * and nothing happens while either side is missing.
 */
using UnityEngine;

public class ModelAniamtionSync : MonoBehaviour {

    public Animation mAnim;//UI中模型的动画组件;
    Animation mSelfAnim;//非UI层模型组件;
    
	// Use this for initialization
	void Start () 
    {
        mSelfAnim = this.GetComponent<Animation>();
	}
	
	// Update is called once per frame
	void Update () 
    {
        if (mSelfAnim == null || mAnim == null)
        {
            return;
        }
        // Within one frame step (deltaTime times speed) of either end of a clip, the mirror is
        // snapped to its last frame and stopped; in between, a stopped mirror is restarted from
        // time 0. With deltaTime 0.02 and speed 1, a source time of 0.01 or of length minus 0.01
        // stops the mirror.
        foreach (AnimationState ats in mAnim)
        {
            if (mSelfAnim.GetClip(ats.name) == null) continue;
            if (mAnim.IsPlaying(ats.name) == false)//播放停止; 非循环动画几种情况:1.播放一半手动停止;2.播放自行停止;
            {
                if (mSelfAnim.IsPlaying(ats.name))//播放未停止;
                {
                    AnimationState nextAts = mSelfAnim[ats.name];
                    // Jumping to the end and sampling applies the final pose before Stop, so the
                    // model does not freeze mid-clip.
                    nextAts.time = nextAts.length;
                    mSelfAnim.Sample();
                    mSelfAnim.Stop(ats.name);
                }
            }
            else//播放中;
            {
                //1.动画结束;2.动画开始;以上两种情况停止播放;
                if (ats.time + (Time.deltaTime * ats.speed) > ats.length ||
                    ats.time < Time.deltaTime * ats.speed)
                {
                    if (mSelfAnim.IsPlaying(ats.name))
                    {
                        AnimationState nextAts = mSelfAnim[ats.name];
                        nextAts.time = nextAts.length;
                        mSelfAnim.Sample();
                        mSelfAnim.Stop(ats.name);
                    }
                }
                else//动画中间状态处理停止和播放action两种情况;
                {
                    if (mSelfAnim.IsPlaying(ats.name) == false)//停止的需要开启;
                    {
                        mSelfAnim.Play(ats.name);
                        AnimationState nextAts = mSelfAnim[ats.name];
                        nextAts.time = 0.0f;
                        mSelfAnim.Sample();
                    }
                }
            }
        }
	}
}
