/*
 * Singleton that, on Start, loads the model for a fixed table id asynchronously, parents the
 * created object under itself at a set local position and keeps it hidden. SetActive toggles this
 * object and, once loaded, the model too.
 */
using UnityEngine;

public class DriftWordEffect : MonoSingleton<DriftWordEffect>
{
	private GameObject m_DriftGoalObj;

	// Use this for initialization
	void Start ()
    {
        Init();
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    
    public override void Init()
    {
        base.Init();
        LoadDisplayModel(700003);
    }

    private void LoadDisplayModel(int id)
    {
        string path = CsvTable<Model>.GetRow(id).AssetPath;
        AssetManager.LoadAsync(this, path, FinishLoadModel);
    }

    private void FinishLoadModel(AssetResOut pAssetResout, params object[] pArgs)
    {
        GameObject model = pAssetResout.CreateGameObject();
		model.transform.parent = transform;
		model.transform.localPosition = new Vector3(-86.2f, -23.1f, 179.4f);
		m_DriftGoalObj = model;
		m_DriftGoalObj.SetActive(false);
    }

	public void SetActive(bool isActive)
	{
		gameObject.SetActive(isActive);
		// Null until the async load finishes; before then only this object is toggled.
		if (m_DriftGoalObj!=null)
		{
			m_DriftGoalObj.SetActive(isActive);
		}
	}
}
