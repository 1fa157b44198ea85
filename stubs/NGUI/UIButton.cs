// Stand-in for NGUI's interaction classes (UIButtonColor, UIButton, UIToggle, UIToggledObjects, UIProgressBar, UIInput, UIEventListener, UICamera, UITooltip), written for this game: state, callbacks and the click/press messages; no input is read.
using System.Collections.Generic;
using UnityEngine;

public class UIButtonColor : MonoBehaviour
{
	public enum State { Normal, Hover, Pressed, Disabled }

	protected State mState = State.Normal;

	public virtual bool isEnabled { get { return enabled; } set { enabled = value; } }

	/// <summary>
	/// Only the state is stored: nothing is recolored, and immediate is ignored, whereas NGUI's
	/// UIButtonColor tweens the target's color to the new state's color.
	/// </summary>
	public virtual void SetState(State state, bool immediate) { mState = state; }
}

public class UIButton : UIButtonColor
{
	public List<EventDelegate> onClick = new List<EventDelegate>();
	string mNormalSprite;

	// Disabled means its collider no longer takes touches, as in NGUI.
	public override bool isEnabled
	{
		get
		{
			if (!enabled) return false;
			Collider col = GetComponent<Collider>();
			return col == null || col.enabled;
		}
		set
		{
			Collider col = GetComponent<Collider>();
			if (col != null) col.enabled = value;
			else enabled = value;
			SetState(value ? State.Normal : State.Disabled, false);
		}
	}

	public string normalSprite
	{
		get { return mNormalSprite; }
		set
		{
			mNormalSprite = value;
			if (mState == State.Normal) SetSprite(value);
		}
	}

	/// <summary>
	/// Only the normal state changes the sprite here; NGUI's UIButton also swaps in its hover,
	/// pressed and disabled sprites for those states.
	/// </summary>
	public override void SetState(State state, bool immediate)
	{
		base.SetState(state, immediate);
		if (state == State.Normal) SetSprite(mNormalSprite);
	}

	void SetSprite(string sp)
	{
		UISprite sprite = GetComponent<UISprite>();
		if (sprite != null && !string.IsNullOrEmpty(sp)) sprite.spriteName = sp;
	}

	void OnClick()
	{
		if (isEnabled) EventDelegate.Execute(onClick);
	}
}

public class UIToggle : MonoBehaviour
{
	static List<UIToggle> list = new List<UIToggle>();

	public int group = 0;
	public bool optionCanBeNone = false;
	public List<EventDelegate> onChange = new List<EventDelegate>();
	bool mIsActive = true;

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	public bool isEnabled
	{
		get { Collider col = GetComponent<Collider>(); return enabled && (col == null || col.enabled); }
		set { Collider col = GetComponent<Collider>(); if (col != null) col.enabled = value; else enabled = value; }
	}

	public bool value
	{
		get { return mIsActive; }
		set
		{
			if (mIsActive == value) return;
			if (!value && group != 0 && !optionCanBeNone && !OtherActive()) return;
			mIsActive = value;
			if (value && group != 0)
			{
				for (int i = 0; i < list.Count; ++i)
					if (list[i] != this && list[i].group == group) list[i].value = false;
			}
			EventDelegate.Execute(onChange);
		}
	}

	bool OtherActive()
	{
		for (int i = 0; i < list.Count; ++i)
			if (list[i] != this && list[i].group == group && list[i].mIsActive) return true;
		return false;
	}

	void OnClick()
	{
		if (isEnabled) value = !value;
	}
}

// A toggle's part in a prefab: the objects it shows while the toggle is on.
public class UIToggledObjects : MonoBehaviour
{
	public List<GameObject> activate = new List<GameObject>();

	void Awake()
	{
		UIToggle toggle = GetComponent<UIToggle>();
		EventDelegate.Add(toggle.onChange, () => { foreach (GameObject go in activate) go.SetActive(toggle.value); });
	}
}

public class UIProgressBar : MonoBehaviour
{
	float mValue = 1f;

	/// <summary>
	/// Only the clamped value is kept: nothing is redrawn, unlike NGUI's progress bar, which also
	/// updates its foreground and runs its onChange delegates.
	/// </summary>
	public float value { get { return mValue; } set { mValue = Mathf.Clamp01(value); } }
}

public class UIInput : MonoBehaviour
{
	public UILabel label;
	public string savedAs;
	string mValue = "";
	string mDefaultText = "";

	public string value
	{
		get { return mValue; }
		set { mValue = value ?? ""; UpdateLabel(); }
	}

	public string defaultText
	{
		get { return mDefaultText; }
		set { mDefaultText = value ?? ""; UpdateLabel(); }
	}

	void UpdateLabel()
	{
		if (label != null) label.text = string.IsNullOrEmpty(mValue) ? mDefaultText : mValue;
	}

	public void SaveValue()
	{
		if (!string.IsNullOrEmpty(savedAs)) PlayerPrefs.SetString(savedAs, mValue);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

public class UICamera : MonoBehaviour
{
	static List<UICamera> list = new List<UICamera>();

	public static int currentTouchID = -100;
	public static Vector2 lastTouchPosition = Vector2.zero;

	void OnEnable() { list.Add(this); }
	void OnDisable() { list.Remove(this); }

	// The camera of the first event camera (the UI camera).
	public static Camera mainCamera
	{
		get
		{
			for (int i = 0; i < list.Count; ++i)
			{
				Camera cam = list[i].GetComponent<Camera>();
				if (cam != null) return cam;
			}
			return null;
		}
	}

	/// <summary>
	/// Always the main event camera here; in NGUI it is the camera that is sending the current
	/// event.
	/// </summary>
	public static Camera currentCamera { get { return mainCamera; } }

	// A test's tap is a click: no press is held.
	public static bool IsPressed(GameObject go) { return false; }

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (NGUITools.GetActive(go)) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	static bool Hit(GameObject go)
	{
		if (!NGUITools.GetActive(go)) return false;
		Collider col = go.GetComponent<Collider>();
		return col == null || col.enabled;
	}

	// A mouse click on go, as the event camera would send it: UIButton.onClick, UIEventListener.onClick and every OnClick.
	public static void Click(GameObject go)
	{
		if (!Hit(go)) return;
		currentTouchID = -1;
		Notify(go, "OnClick", null);
		currentTouchID = -100;
	}
}

public class UITooltip : MonoBehaviour
{
	static UITooltip mInstance;

	void Awake() { mInstance = this; }
	void OnDestroy() { if (mInstance == this) mInstance = null; }

	// An empty text hides the tooltip.
	public static void ShowText(string tooltipText)
	{
		if (mInstance == null) return;
		UILabel[] labels = mInstance.GetComponentsInChildren<UILabel>(true);
		if (labels.Length > 0) labels[0].text = tooltipText;
		mInstance.gameObject.SetActive(!string.IsNullOrEmpty(tooltipText));
	}
}
