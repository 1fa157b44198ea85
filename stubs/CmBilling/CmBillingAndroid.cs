// Stand-in for China Mobile's billing SDK (CmBillingAndroid), written for this game: off the phone no billing is paid; the result goes to the named object's method as the SDK sends it.
using UnityEngine;

public class CmBillingAndroid
{
	public static readonly CmBillingAndroid Instance = new CmBillingAndroid();

	// Nothing has been bought, so no billing point is activated.
	public bool GetActivateFlag(string billingIndex)
	{
		return false;
	}

	public void DoBilling(bool useSms, bool isRepeated, string billingIndex, string cpParam, string gameObjectName, string methodName)
	{
		string result = "failed";
		Debug.Log("CmBilling: " + billingIndex + " " + result);
		GameObject go = GameObject.Find(gameObjectName);
		if (go != null) go.SendMessage(methodName, result, SendMessageOptions.DontRequireReceiver);
	}

	public void ExitWithUI()
	{
		Application.Quit();
	}

	public bool IsMusicEnabled()
	{
		return true;
	}
}
