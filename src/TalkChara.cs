/*
 * One character portrait in a dialogue. Change loads an atlas prefab from Resources only when the
 * atlas path differs, then sets the sprite name, and reports through isChanged whether either
 * changed. Pop plays a TalkPopEffect scale-in that Update steps each frame. Focus tints the sprite
 * white or grey.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
public class TalkChara : MonoBehaviour
{
    string altas;

    public TalkPopEffect pop;

    UISprite sprite;

    public static float duration = 0.2f;

    static Color focusColor = Color.white;
    static Color loseFocusColor = Color.grey;

    void Awake()
    {
        sprite = gameObject.GetComponent<UISprite>();
        pop = new TalkPopEffect(sprite.transform, duration);
        altas = string.Empty;

    }

    public bool isTalked
    {
        get
        {
            return !pop.enabled;
        }
    }

    public void Pop()
    {
        pop.Play();
    }

    public void Hide()
    {
        sprite.atlas = null;//not visible on ngui.
        // Clearing the remembered path makes the next Change reload the atlas even when it is the
        // same one.
        altas = null;
    }

    void Update()
    {
        pop.Update();
    }

    public bool isChanged
    {
        get;
        private set;
    }

    public void Change(string img, string altas)
    {
        isChanged = false;
        if (this.altas != altas)
        {
            GameObject obj = Resources.Load(altas) as GameObject;
            UIAtlas atlas = obj.GetComponent<UIAtlas>();
            sprite.atlas = atlas;
            isChanged = true;
            this.altas = altas;
        }
        if (sprite.spriteName != img)
        {
            sprite.spriteName = img;
            isChanged = true;
        }
    }

    public void Focus(bool value)
    {
        sprite.color = value ? focusColor : loseFocusColor;
    }
}
