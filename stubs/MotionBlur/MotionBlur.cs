// Stand-in for Unity Standard Assets' MotionBlur image effect, written for this game: its settings (nothing is rendered here).
using UnityEngine;

public class ImageEffectBase : MonoBehaviour
{
	public Shader shader;
}

public class MotionBlur : ImageEffectBase
{
	public float blurAmount = 0.8f;
}
