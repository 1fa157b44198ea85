/*
 * Test harness that creates a ChestShake for the sprite on Start, updates it every frame and turns
 * it on with each left mouse click.
 */
using UnityEngine;

public class TestChestShake : MonoBehaviour
{
    public UISprite sprite;
    public float shakeDuration = 3;
    public float px = 5;

    ChestShake shake;

    void Start()
    {
        shake = new ChestShake(sprite.transform, shakeDuration, px);
    }

    void Update()
    {
        shake.Update();
        if (Input.GetMouseButtonDown(0))
        {
            shake.enabled = true;
        }
    }
}
