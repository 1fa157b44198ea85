using UnityEngine;

/// <summary>
/// A simple example class to show how to register to CameraPathAnimator events
/// </summary>
public class CameraPathEventListener : MonoBehaviour
{
    //the animator we will be listening to
    public CameraPathAnimator animator;
    public CameraPathCtrl controler;

    /// <summary>
    /// Registers once at Start. Without an animator the listener never reports a finish.
    /// </summary>
    void Start()
    {
        //just an simple error check, lets make sure we have an animator assigned
        if (animator == null)
        {
            Debug.LogError("No animator assgined the the event listener");
            return;
        }

        //lets register to the animationFinised callback
        //this is made very easy thanks to the ease of
        //c# delegates
        animator.AnimationFinishedEvent += OnAnimationFinished;
    }


    /// <summary>
    /// Here we will be informed once the animation has finished.
    /// </summary>
    void OnAnimationFinished()
    {
        if(controler != null)
            controler.OnFinish();
    }
}
