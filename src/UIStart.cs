/*
 * Loading screen that spins a circle and shows a percentage easing toward the value set through
 * percent, then hands over to the main menu. Once the displayed progress reaches 1, a further
 * loadDelay seconds pass before the update task stops and the load group hides. After animDelay,
 * EnterMain switches to "Main", tries to play a video, starts stories, music and contest racers,
 * and may play level 4011 directly. Awake sets the light animation to fade out and reveal the logo
 * animator when it finishes.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core; 

public class UIStart : UILoadingBase 
{
    #region Member
    public UISpriteAnimation lightAnim;
    public Animator logoAnim;
    public UISprite circle;
    public UILabel lbProgress;

    #region loadSetting
    float loadedProgress; 
    float curProgress; 
    bool isEnable; 
    public GameObject loadGroup;

    float loadDelay = 1.0f; //1
    #endregion // loadSetting

    #region Effect
    public float animDelay = 1.0f;  //1
    public float eulerSpeed = 180.0f;
    #endregion // effect
    
    #endregion
    
    #region Call

    void Awake()
    {
        lightAnim.gameObject.SetActive(true);
        lightAnim.finished += () =>
        {
            // 隐藏
            HOTween.To(lightAnim.activeSprite, 0.5f, new TweenParms().Prop("alpha", 0).Ease(EaseType.EaseInCubic));
            logoAnim.gameObject.SetActive(true); 
        }; 
    }

    void PlayEffect()
    {
        vp_Timer.In(animDelay, EnterMain);
    }

    // (Star Play)
    void EnterMain()
    {
        Hide();
        UIChange.instance.ChangeTo("Main");
        // Video
        bool isVideo = GKVideo.PlayVideo();

        StoryManager.StartActiveStory(); 
       
        // only main
        AudioManager.Instance.PlayAudio(Config.BgMusic, -1);

        // init race level & racers
        JinJiMatch.InitContestRacer();
        
        // "剧情"
        int curLevel = UIMap.GetLastestLevelByCal();

        Debug.Log("curLevel=" + curLevel);

        // Level 4011 is played directly only when no video started and the latest level is 4011 or
        // lower.
        if (!isVideo && curLevel <= 4011)
        {
            UIGlobal.DirectPlay(4011);
        }
    } 
    
    protected override void OnDisable()
    {
        base.OnDisable();
        // The screen is destroyed as soon as it is disabled, so it is built again if shown later.
        UIGlobal.Destroy<UIStart>();
    }

    protected override void UpdateProgress()
    {
        circle.cachedTransform.Rotate(Vector3.forward * Time.deltaTime * eulerSpeed);

        // The step is deltaTime * 100, about 1.67 per frame at 60 fps. That is more than the whole
        // 0 to 1 range, so the display effectively snaps to loadedProgress.
        curProgress = Mathf.MoveTowards(curProgress, loadedProgress, Time.deltaTime * 100);

        // P1 formats the fraction as a percentage with one decimal, so 0.456 shows as 45.6 with a
        // percent sign.
        lbProgress.text = string.Format("{0:P1}", curProgress);
        // Check end
        if (curProgress >= 1f)
        { 
            // loadDelay only counts down after the display has reached full progress, and it is
            // never reset.
            loadDelay -= Time.deltaTime;
            if (loadDelay<= 0f)
            {  
                updateTask.Stop(); 
                PlayEffect();
                loadGroup.SetActive(false);
            }  
        }  
    }

    public override float percent
    {
        set { loadedProgress = value; }
        get {return loadedProgress;}
    }

    #endregion // end call
}
