// Stand-in for NGUI's tweens (UITweener, TweenPosition, TweenScale, TweenAlpha) and UISpriteAnimation, written for this game: they move their value in Update and then run their callbacks.
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Each enabled tween adds its elapsed seconds, after a delay counted from its first update, times
/// one over duration to a factor. In Once style the tween then stops at 0 or 1, disables itself and
/// runs onFinished. Loop wraps the factor and PingPong turns it back. The factor is eased and
/// handed to OnUpdate, where TweenPosition, TweenScale and TweenAlpha blend from toward to.
/// UISpriteAnimation separately steps through the atlas sprites named with namePrefix at
/// framesPerSecond.
/// </summary>
public abstract class UITweener : MonoBehaviour
{
	public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
	public enum Style { Once, Loop, PingPong }

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public bool ignoreTimeScale = true;
	public float delay = 0f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	bool mStarted = false;
	float mStartTime = 0f;
	float mDuration = 0f;
	float mAmountPerDelta = 1000f;
	float mFactor = 0f;
	float mTime = 0f;

	float amountPerDelta
	{
		get
		{
			if (mDuration != duration)
			{
				mDuration = duration;
				mAmountPerDelta = Mathf.Abs(duration > 0f ? 1f / duration : 1000f) * (mAmountPerDelta < 0f ? -1f : 1f);
			}
			return mAmountPerDelta;
		}
	}

	public float tweenFactor { get { return mFactor; } set { mFactor = Mathf.Clamp01(value); } }

	void Update()
	{
		float delta = ignoreTimeScale ? RealTime.deltaTime : Time.deltaTime;
		mTime += delta;
		if (!mStarted)
		{
			mStarted = true;
			mStartTime = mTime + delay;
		}
		if (mTime < mStartTime) return;

		mFactor += amountPerDelta * delta;
		if (style == Style.Loop)
		{
			if (mFactor > 1f) mFactor -= (float)System.Math.Floor(mFactor);
		}
		else if (style == Style.PingPong)
		{
			if (mFactor > 1f) { mFactor = 1f - (mFactor - (float)System.Math.Floor(mFactor)); mAmountPerDelta = -mAmountPerDelta; }
			else if (mFactor < 0f) { mFactor = -mFactor; mFactor -= (float)System.Math.Floor(mFactor); mAmountPerDelta = -mAmountPerDelta; }
		}

		if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			EventDelegate.Execute(onFinished);
		}
		else Sample(mFactor, false);
	}

	void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn) val = 1f - Mathf.Sin(0.5f * Mathf.PI * (1f - val));
		else if (method == Method.EaseOut) val = Mathf.Sin(0.5f * Mathf.PI * val);
		else if (method == Method.EaseInOut) val = val - Mathf.Sin(val * 2f * Mathf.PI) / (2f * Mathf.PI);
		OnUpdate(val, isFinished);
	}

	public void PlayForward() { Play(true); }
	public void PlayReverse() { Play(false); }

	public void Play(bool forward)
	{
		mAmountPerDelta = Mathf.Abs(amountPerDelta);
		if (!forward) mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	public void ResetToBeginning()
	{
		mStarted = false;
		mFactor = amountPerDelta < 0f ? 1f : 0f;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localPosition = from * (1f - factor) + to * factor;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		transform.localScale = from * (1f - factor) + to * factor;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	protected override void OnUpdate(float factor, bool isFinished)
	{
		UIRect rect = GetComponent<UIRect>();
		if (rect != null) rect.alpha = Mathf.Lerp(from, to, factor);
	}
}

public class UISpriteAnimation : MonoBehaviour
{
	public int framesPerSecond = 30;
	public string namePrefix = "";
	public bool loop = true;
	public System.Action finished;

	UISprite mSprite;
	List<string> mSpriteNames = new List<string>();
	float mDelta = 0f;
	int mIndex = 0;
	bool mActive = true;

	public int frames { get { return mSpriteNames.Count; } }
	public UISprite activeSprite { get { return mSprite; } }

	void Start() { RebuildSpriteList(); }

	// The atlas's sprites whose names start with namePrefix, in name order.
	public void RebuildSpriteList()
	{
		if (mSprite == null) mSprite = GetComponent<UISprite>();
		mSpriteNames.Clear();
		if (mSprite != null && mSprite.atlas != null)
		{
			foreach (string n in mSprite.atlas.spriteNames)
				if (string.IsNullOrEmpty(namePrefix) || n.StartsWith(namePrefix)) mSpriteNames.Add(n);
			mSpriteNames.Sort();
		}
	}

	void Update()
	{
		if (!mActive || framesPerSecond <= 0) return;
		mDelta += RealTime.deltaTime;
		float rate = 1f / framesPerSecond;
		while (mActive && rate < mDelta)
		{
			mDelta -= rate;
			if (++mIndex >= mSpriteNames.Count)
			{
				mIndex = 0;
				mActive = loop && mSpriteNames.Count > 0;
				if (!loop && finished != null) finished();
			}
			if (mActive) mSprite.spriteName = mSpriteNames[mIndex];
		}
	}

	public void Reset()
	{
		mActive = true;
		mIndex = 0;
		mDelta = 0f;
		if (mSprite != null && mSpriteNames.Count > 0) mSprite.spriteName = mSpriteNames[0];
	}
}
