/*
 * Drives one buff icon whose mask sprite drains as its cooldown runs. Show sets both sprites and
 * the id, and Change starts a countdown from an elapsed time and activates the object. CountDown
 * is stepped by the caller each frame and reports the end through its ref flag, and Clear hides
 * the icon and refills the mask.
 */
using UnityEngine;

public class BuffCD : MonoBehaviour
{
    public UISprite mask;

    UISprite icon;
    float cd_past;
    float cd_time;

    GameObject obj;

    public int room { get; set; }

    public int id { get; private set; }

    public bool isPresent { get; private set; }

    void Awake()
    {
        obj = gameObject;
        isPresent = false;
        icon = obj.GetComponent<UISprite>();
    }

    public void Show(int id, string img)
    {
        mask.spriteName = img;
        icon.spriteName = img;
        this.id = id;
    }

    public void Change(float past, float duration)
    {
        cd_past = past;
        cd_time = duration;
        SetVisible(true);
        isPresent = true;
    }

    public void CountDown(ref bool isEnd)
    {
        cd_past += Time.deltaTime;
        mask.fillAmount = 1f - cd_past / cd_time;
        // The end is reported only once elapsed time strictly exceeds the duration, so with
        // duration 2 a frame landing exactly on 2 still returns false.
        isEnd = cd_past > cd_time ? true : false;
    }

    public void Clear()
    {
        SetVisible(false);
        mask.fillAmount = 1;
        isPresent = false;
    }

    void SetVisible(bool value)
    {
        gameObject.SetActive(value);
    }
}
