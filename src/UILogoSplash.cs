/*
 * Logo splash screen. Start finds the "logoSplash" texture and records the start time, and every
 * Update checks whether WaitTime seconds have passed since then. Once they have, the screen hides
 * itself, loads the UIStart prefab, shows the loading screen, restarts load progress and begins
 * loading the main assets. Disabling the screen destroys it through UIGlobal. updateLogoFaceOut
 * runs a fade-in, wait and fade-out alpha cycle, and starts the same loading steps when the alpha
 * drops below zero.
 */
using UnityEngine;

// 在UIStart中使用
public class UILogoSplash : UIBase {
 
    public enum FadeStatus
    {
        FadeIn,
        FadeWait,
        FadeOut,
    }

    UITexture mLogoImage;
    FadeStatus mStatus;
    float mAlpha;
    float mFadeInFinishedTime;
    float FadeSpeed = 0.3f;
    float WaitTime = 2.0f;

    void Start()
    { 
        mLogoImage = transform.Find("logoSplash").gameObject.GetComponent<UITexture>();
        mFadeInFinishedTime = Time.time;
    } 

	void Update () {
        UpdateLogoByTime();
	}
	
	protected  void OnDisable()
	{
        UIGlobal.Destroy<UILogoSplash>(); 
	}

    void UpdateLogoByTime()
    { 
        // With WaitTime 2 and Start at t = 5 s, this first holds on the first frame after t = 7 s.
        if (Time.time > mFadeInFinishedTime + WaitTime)
        {
            Hide();
            UIManager.Instance.DoLoadUI("UINew/Start/UIStart");
            UIChange.ShowLoadingFor(GameType.Infinite, true); 
            LoadProgress.RestartProgress();
            MainAsset.LoadMainAsset();
        } 
    }

    void updateLogoFaceOut()
    {
        switch (mStatus)
        {
            case FadeStatus.FadeIn:
                // At FadeSpeed 0.3 per second, alpha takes about 3.3 seconds to go from 0 to 1.
                mAlpha += FadeSpeed * Time.deltaTime;
                break;
            case FadeStatus.FadeOut:
                mAlpha -= FadeSpeed * Time.deltaTime;
                break;
            case FadeStatus.FadeWait:
                if (Time.time > mFadeInFinishedTime + WaitTime)
                {
                    mStatus = FadeStatus.FadeOut;
                }
                break;
        }

        if (mLogoImage != null)
        {
            mLogoImage.color = new Color(mLogoImage.color.r, mLogoImage.color.g, mLogoImage.color.b, mAlpha);

            // Overshoot is clamped back to 1, and the wait timer restarts from this frame.
            if (mAlpha > 1)
            {
                mStatus = FadeStatus.FadeWait;
                mFadeInFinishedTime = Time.time;
                mAlpha = 1.0f;
            }

            // Destroy(this) removes only this component at the end of the frame, so the loading
            // calls below still run in this frame.
            if (mAlpha < 0)
            {
                Destroy(this);
               // 下一阶段 
                UIManager.Instance.DoLoadUI("UINew/Start/UIStart");
                UIChange.ShowLoadingFor(GameType.Infinite, true); 
                LoadProgress.RestartProgress();

                MainAsset.LoadMainAsset();
            }            
        }
        if (mStatus == FadeStatus.FadeWait)
        {
            mStatus = FadeStatus.FadeOut;
        }  
    } 
} 
