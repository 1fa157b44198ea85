/*
 * Makes a closed chest shake now and then and switch to its open frame when clicked. ChestShake
 * rotates a transform around z with a sine whose angular speed falls from initW to half of it over
 * the duration, then restores the starting angle. UIChest re-enables the shake every shakeTime
 * plus delay seconds until the chest is opened. Clicking a closed chest opens it and raises
 * opening with its seq.
 */
using UnityEngine;

public class ChestShake
{
    static float initW = 90;

    Transform trans;
    float Magnitude;
    float duration;

    float w;
    float t;
    Vector3 euler;
    public bool enabled;
    float defZ;

    public ChestShake(Transform chest, float duration, float px)
    {
        trans = chest;
        euler = trans.eulerAngles;
        defZ = euler.z;
        this.duration = duration;
        Magnitude = px;

        w = initW;
    }

    /// <summary>
    /// 震动时长
    /// </summary>
    public float Duration
    {
        set
        {
            duration = value;
        }
    }

    public void Update()
    {
        if (enabled)
        {
            t += Time.deltaTime;
            // The speed drops linearly; with a duration of 2, at t = 1 w is Lerp(90, 45, 0.5) =
            // 67.5.
            w = Mathf.Lerp(initW, initW / 2, t / duration);
            // Magnitude is the peak tilt in degrees. The angle is set outright rather than added
            // to defZ.
            float z = Mathf.Sin(w * t) * Magnitude;
            if (t >= duration)
                Stop();

            euler.z = z;
            trans.eulerAngles = euler;

        }
    }

    public void Stop()
    {
        t = 0;
        enabled = false;
        euler.z = defZ;
        trans.eulerAngles = euler;
    }
}

[RequireComponent(typeof(UISprite))]
public class UIChest : MonoBehaviour 
{
    const string openSuffix = "_open";
    const float shakeTime = 2;
    const float delay = 2;//首次开始抖动的延迟。每次抖动时，再加上随机时间
    const float shakePx = 3;

    public UISprite sprite;
    string openFrame;
    public UIChestBonus bonus;

    private System.Action<int> lo;
    public event System.Action<int> opening
    {
        add { lo += value; }
        remove { lo -= value; }
    }

    public int seq { get; private set; }
    public Vector3 pos
    {
        get { return transform.position; }
    }

    ChestShake shake;

    float next;

    bool isOpened;

    public void SetFace(int seq, string closeFrame, Vector3 localPos, Transform parent)
    {
        this.seq = seq;

        sprite.spriteName = closeFrame;
        sprite.MakePixelPerfect();
        // The atlas needs a sprite named like the closed frame plus _open.
        openFrame = closeFrame + openSuffix;

        // Each chest creates its shake once and reuses it when SetFace is called again.
        if (shake == null)
            shake = new ChestShake(sprite.transform, shakeTime, shakePx);

        UIGlobal.AddChild(transform, parent);
        transform.localPosition = localPos;
        isOpened = false;
    }

    public void Opened()
    {        
        sprite.spriteName = openFrame;
        sprite.MakePixelPerfect();
        shake.Stop();

        isOpened = true;

		AudioManager.Instance.PlayAudio(221);
    }

    public void OnClick()
    {
        // Comparing sprite names makes further clicks on an open chest do nothing.
        if (sprite.spriteName != openFrame)
        {
            Opened();
            if (lo != null)
                lo.Invoke(seq);
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        bonus.SetVisible(false);
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    void Update()
    {
        shake.Update();
        if (!isOpened && Time.time > next)
        {
            // next starts at 0, so the first shake begins on the first Update. After that a shake
            // starts every 4 seconds: 2 shaking plus 2 of delay.
            next = Time.time + shakeTime + delay;
            shake.enabled = true;
        }
    }
}
