// Stand-in for NGUI's widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel, UIAtlas), written for this game: they keep their state; nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	protected float mAlpha = 1f;

	public GameObject cachedGameObject { get { return gameObject; } }
	public Transform cachedTransform { get { return transform; } }

	public virtual float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

public class UIWidget : UIRect
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	protected Color mColor = Color.white;
	protected Pivot mPivot = Pivot.Center;
	protected int mWidth = 100;
	protected int mHeight = 100;
	protected int mDepth = 0;
	protected Texture mTexture;
	protected Material mMat;

	public Color color { get { return mColor; } set { mColor = value; } }
	public override float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public Pivot pivot { get { return mPivot; } set { mPivot = value; } }
	public int depth { get { return mDepth; } set { mDepth = value; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, 2); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, 2); } }
	public Vector2 localSize { get { return new Vector2(mWidth, mHeight); } }
	public virtual Texture mainTexture { get { return mTexture; } set { mTexture = value; } }
	public virtual Material material { get { return mMat; } set { mMat = value; } }
	// Left, bottom, right, top insets of a sliced sprite; none without sprite data.
	public virtual Vector4 border { get { return new Vector4(0f, 0f, 0f, 0f); } }

	// 0..1 from the left and from the bottom.
	public Vector2 pivotOffset
	{
		get
		{
			int p = (int)mPivot;
			return new Vector2((p % 3) * 0.5f, 1f - (p / 3) * 0.5f);
		}
	}

	public virtual void MakePixelPerfect() { MakePixelPerfect(1f); }

	// The native size scaled; only a texture knows its native size here.
	public virtual void MakePixelPerfect(float scale)
	{
		Texture tex = mainTexture;
		if (tex == null) return;
		width = Mathf.RoundToInt(tex.width * scale);
		height = Mathf.RoundToInt(tex.height * scale);
	}

	public void ResizeCollider()
	{
		BoxCollider box = GetComponent<BoxCollider>();
		if (box == null) return;
		Vector2 po = pivotOffset;
		box.center = new Vector3((0.5f - po.x) * mWidth, (0.5f - po.y) * mHeight, box.center.z);
		box.size = new Vector3(mWidth, mHeight, box.size.z);
	}
}

public class UIBasicSprite : UIWidget
{
	public enum Type { Simple, Sliced, Tiled, Filled, Advanced }

	protected Type mType = Type.Simple;
	protected float mFillAmount = 1f;

	public virtual Type type { get { return mType; } set { mType = value; } }
	public float fillAmount { get { return mFillAmount; } set { mFillAmount = Mathf.Clamp01(value); } }
}

public class UISprite : UIBasicSprite
{
	UIAtlas mAtlas;
	string mSpriteName;

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	/// <summary>
	/// Setting the sprite name or atlas only stores it here, unlike NGUI, where it changes the
	/// sprite drawn and the size that MakePixelPerfect uses; here that size still comes only from
	/// mainTexture.
	/// </summary>
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value; } }
}

public class UITexture : UIBasicSprite
{
}

public class UILabel : UIWidget
{
	string mText = "";
	int mFontSize = 16;

	public string text { get { return mText; } set { mText = value ?? ""; } }
	public int fontSize { get { return mFontSize; } set { mFontSize = value; } }

	// Measured without a font: a full em for wide (CJK) characters, half for the rest.
	public Vector2 printedSize
	{
		get
		{
			float w = 0f, line = 0f;
			int lines = 1;
			foreach (char c in mText)
			{
				if (c == '\n') { ++lines; line = 0f; continue; }
				line += c < 0x2E80 ? mFontSize * 0.5f : mFontSize;
				if (line > w) w = line;
			}
			return new Vector2(w, lines * mFontSize);
		}
	}
}

public class UIAtlas : MonoBehaviour
{
	public List<string> spriteNames = new List<string>();
}
