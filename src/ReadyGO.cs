/*
 * Runs a race countdown by showing each sprite name in pics in turn, with a matching sound from
 * SEs. Each picture starts at normal scale and is squashed by a shared tween. That tween's
 * completion calls Next, which either queues the next picture or ends the countdown. Update uses
 * the state field so each picture is set up exactly once. Stop resets everything and hides the
 * sprite.
 */
using UnityEngine;
using Holoville.HOTween;

public class ReadyGO : MonoBehaviour
{
    private enum State
    {
        None,
        Show,
        Anim,
    }

    /// <summary>
    /// 倒计时音效，暂时不管3。2。1的音效是多少，音效号码用完了为止。
    /// </summary>
    static int[] SEs = { 230, 229, 228, 225};

    static Vector3 endScale = new Vector3(10, 0.01f, 0);
    static Vector3 srcScale = new Vector3(1, 1, 1);

    public string[] pics;
    public UISprite sprite;

    float scaleTime = 0.6f;

    /// <summary>
    /// Next循环次数，准备pics.Length次
    /// </summary>
    int index;

    Transform spriteTrans;
    Tweener scaleTween;
    bool isPlaying = false;
    State state = State.None;
    void Start()
    {
        // The tween waits 0.4 seconds, then flattens the sprite to (10, 0.01, 0) over 0.6 seconds.
        // AutoKill(false) keeps it alive, so it can be restarted for every picture. It starts
        // paused because Update starts it.
        scaleTween = HOTween.To(sprite.transform, scaleTime, new TweenParms().Prop("localScale", endScale).AutoKill(false).Ease(EaseType.EaseInCirc).Delay(0.4f).OnComplete(Next));
        scaleTween.Pause();
        spriteTrans = sprite.transform;
    }
    public event System.Action finished;

    public void SkipCountDown()
    {
    }

    void Next()
    {
        // index has already moved past the picture just shown. With three pics, the tween
        // finishing after pics[2] leaves index at 3 and ends the countdown.
        if (index >= pics.Length)
        {
            Stop();
            if (finished != null)
            {
                finished();
            }

            GKManager.EndCountDown();
        }
        else
        {
            state = State.Show;
        }
    }

    public void Play()
    {
        if (isPlaying == false)
        {
            isPlaying = true;
            // For a level of type CgShow, no pictures are shown and the countdown ends at once.
            // isPlaying is still set first, so a second Play call does nothing.
            if (RaceLevel.Need.gk.gkType == GKType.CgShow)
            {
                Stop();
                GKManager.EndCountDown();
            }
            else
            {
                state = State.Show;
            }
        }
    }

    void Update()
    {
        if (isPlaying)
        {
            switch (state)
            {
                case State.Show:
                    sprite.spriteName = pics[index];
                    sprite.MakePixelPerfect();
                    AudioManager.Instance.PlayAudio(ReadyGO.SEs[index], -1);

                    spriteTrans.localScale = srcScale;
                    scaleTween.Restart();
                    // Moving to Anim stops the next frames from setting up the same picture again
                    // until Next puts the state back to Show.
                    state = State.Anim;

                    if (index == 0)
                    {
                        sprite.gameObject.SetActive(true);
                    }

                    index++;
                    break;
            }
        }
    }

    public void Stop()
    {
        isPlaying = false;
        index = 0;
        sprite.cachedGameObject.SetActive(false);
        state = State.None;
    }
}
