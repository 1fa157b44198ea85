/*
 * Spawns an effect at a target object's position with a configured lifetime. The constructor
 * stores the target and time, reads the asset path from Model row 100113, and starts an
 * asynchronous load. FinishBirthEffect then creates the object, hides its huan1 child if present,
 * and places it at the target with zero rotation and unit scale. Last, it attaches EfffectDestroy
 * with the stored time.
 */
using UnityEngine;

public class PortalEffectParam
{
    public GameObject go;
    public float time;
}

public class PortalEffect
{
    GameObject target;
    float timeDestory;
    public PortalEffect(PortalEffectParam pep)
    {
        // A null param or null object returns before any load starts, so the callback never runs.
        if(pep == null || pep.go == null)
        {
            return;
        }
        this.timeDestory = pep.time;
        this.target = pep.go;
        string pAsePath = CsvTable<Model>.GetRow(100113).AssetPath;
        AssetManager.LoadAsync(this, pAsePath, FinishBirthEffect, AssetGroup.SceneElement, 100113);
    }

    void FinishBirthEffect(AssetResOut pAssetResout, params object[] pArgs)
    {
        GameObject go = pAssetResout.CreateGameObject();
        if (go != null)
        {
            // Unity's bool check on a GameObject is also false for a target destroyed while the
            // asset was loading.
            if (!target)
                return;

            Transform child = go.transform.Find("huan1");
            if (child != null)
            {
                child.gameObject.SetActive(false);
            }
            go.transform.position = target.transform.position;
            go.transform.localRotation = Quaternion.Euler(0, 0, 0);
            go.transform.localScale = new Vector3(1, 1, 1);
            go.AddComponent<EfffectDestroy>();
            EfffectDestroy ed = go.GetComponent<EfffectDestroy>();
            ed.DesTime = timeDestory;
        }
    }
}
