// Stand-in for Unity's AndroidJavaObject and AndroidJavaClass (UnityEngine), written for this game: the phone's Java side is not here.
// Calls are logged; a Java object asked for gives another such handle, any other value its default.
// The Java payment answers as the phone's would when the player cancels: "2002" to the AndroidObject's CallBack; the
// Java exit dialog likewise: "3002" (stay) to its ExitGameCallBack.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		protected readonly string m_ClassName;
		// The Java payment's answer; nothing in the game sets it: only a test's own call makes it "2000" (paid).
		public static string PayResult = "2002";
		// The Java exit dialog's answer; only a test's own call makes it "3000" (quit).
		public static string ExitResult = "3002";

		public AndroidJavaObject(string className, params object[] args) { m_ClassName = className; }

		public void Call(string methodName, params object[] args)
		{
			Debug.Log("AndroidJavaObject " + m_ClassName + "." + methodName + ": no Java side here");
			if (methodName == "pay" || methodName == "exit")
			{
				GameObject go = GameObject.Find("AndroidObject");
				if (go != null) go.SendMessage(methodName == "pay" ? "CallBack" : "ExitGameCallBack", methodName == "pay" ? PayResult : ExitResult, SendMessageOptions.DontRequireReceiver);
			}
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName); }
		public ReturnType CallStatic<ReturnType>(string methodName, params object[] args) { return Answer<ReturnType>(methodName); }
		public FieldType Get<FieldType>(string fieldName) { return Answer<FieldType>(fieldName); }
		public FieldType GetStatic<FieldType>(string fieldName) { return Answer<FieldType>(fieldName); }

		T Answer<T>(string member)
		{
			Debug.Log("AndroidJavaObject " + m_ClassName + "." + member + ": no Java side here");
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(m_ClassName + "." + member);
			return default(T);
		}

		public void Dispose() { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
