// Stand-in for NGUI's EventDelegate, written for this game: a callback kept in a list and run by Execute.
using System.Collections.Generic;

[System.Serializable]
public class EventDelegate
{
	public delegate void Callback();

	Callback mCallback;
	public bool oneShot = false;

	public EventDelegate(Callback call) { mCallback = call; }

	public bool Execute()
	{
		if (mCallback == null) return false;
		mCallback();
		return true;
	}

	public override bool Equals(object obj)
	{
		if (obj is Callback) return mCallback == (Callback)obj;
		EventDelegate del = obj as EventDelegate;
		return del != null && mCallback == del.mCallback;
	}

	public override int GetHashCode() { return mCallback != null ? mCallback.GetHashCode() : 0; }

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del == null) { list.RemoveAt(i); continue; }
			del.Execute();
			if (i >= list.Count) break;
			if (list[i] != del) continue;
			if (del.oneShot) { list.RemoveAt(i); continue; }
			++i;
		}
	}

	public static EventDelegate Add(List<EventDelegate> list, Callback callback) { return Add(list, callback, false); }

	public static EventDelegate Add(List<EventDelegate> list, Callback callback, bool oneShot)
	{
		if (list == null) return null;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.Equals(callback)) return del;
		}
		EventDelegate ed = new EventDelegate(callback);
		ed.oneShot = oneShot;
		list.Add(ed);
		return ed;
	}

	public static bool Remove(List<EventDelegate> list, Callback callback)
	{
		if (list == null) return false;
		for (int i = 0; i < list.Count; ++i)
		{
			EventDelegate del = list[i];
			if (del != null && del.Equals(callback)) { list.RemoveAt(i); return true; }
		}
		return false;
	}
}
