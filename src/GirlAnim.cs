/*
 * Shows a character sprite with a blinking eye overlay: it blinks while the object is enabled and
 * visible, pauses off screen, and its task is stopped on disable.
 */
using UnityEngine;

public class GirlAnim : MonoBehaviour {
    public FlashPart eye;
    public UISprite role;

    void Awake() {
        eye.Init();
    }

    void OnEnable() {
        eye.Play(true);
    }

    void OnBecameVisible() {
        eye.Play(true);
    }

    void OnBecameInvisible() {
        eye.Play(false);
    }

    void OnDisable() {
        eye.Stop();
    }

    public void Resize(UIWidget box) {
        UIGlobal.Resize(role, box);
        eye.part.width = role.width;
        eye.part.height = role.height;
    }

    public void Load(Img img) {
        role.atlas = UIGlobal.GetAltas(img.Altas);
        role.spriteName = img.Name;
        role.MakePixelPerfect();
        // The closed-eye sprite is the role sprite's name plus "_Close", taken from the same
        // atlas.
        eye.part.spriteName = img.Name + "_Close";
        eye.part.atlas = role.atlas;
        eye.part.MakePixelPerfect();
        UIWidget w = this.gameObject.GetComponent<UIWidget>();
        Resize(w);
    }
}
