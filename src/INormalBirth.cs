/*
 * Spawns one prop described by a BirthSpec, either by reusing a pooled object for the prop's model
 * or by loading the model asset asynchronously and building a new object. Both paths find the
 * model id through the prop table and place the object under the spec's parent with the spec's
 * position and rotation. Both then have the prop's behaviour reread its table row through SetProp.
 * Only the load path adds components, plays the model's effect and registers the object with the
 * pool.
 */
using System.Collections.Generic;
using UnityEngine;

public class INormalBirth : IBirthProb
{
    public void Birth(BirthSpec birthSpec)
    {
        string assetPath = string.Empty;
        int modelId = 0;
        if (birthSpec.Parent == null)
        {
            Debug.LogError("birthSpec parent is null");
            return;
        }
        // The pool is keyed by model id, so props that share a model share pooled objects.
        modelId = CsvTable<CSVProp>.GetRow(birthSpec.Id).ModelId;
        if (ObjectPoolManger.GetInstance().IsAvailable(modelId))
        {
            KeyValuePair<int, GameObject> pkv = ObjectPoolManger.GetInstance().PickObj(modelId);
            pkv.Value.transform.parent = birthSpec.Parent;
            pkv.Value.transform.position = birthSpec.Position;
            pkv.Value.transform.rotation = birthSpec.Rotation;
            pkv.Value.transform.localScale = Vector3.one;
            PropObject po = pkv.Value.GetComponent<PropObject>();
            po.PropId = birthSpec.Id;
            po.SetInfo();
            // A pooled object carries whichever behaviour the load path added, and only the normal
            // and random-box kinds are refreshed here. Each needs its PropId set before SetProp
            // reads the table.
            PropBehaviour pb = pkv.Value.GetComponent<NormalPropBehaviour>();
            if (pb)
            {
                pb.PropId = birthSpec.Id;
                pb.SetProp();
            }
            else
            {
                pb = pkv.Value.GetComponent<RandomBoxBehaviour>();
                if (pb)
                {
                    pb.PropId = birthSpec.Id;
                    pb.SetProp();
                }
            }
        }
        else
        {
            assetPath = CsvTable<Model>.GetRow(modelId).AssetPath;
            // The spec travels as the callback argument and comes back as pArgs[0] in
            // OnBirthFinish.
            AssetManager.LoadAsync(this, assetPath, OnBirthFinish, 2, birthSpec);
        }
    }

    void OnBirthFinish(AssetResOut pAssetResout, object[] pArgs)
    {
        // When SectionMgr.canCreateProp is false, the loaded asset is dropped without creating an
        // object.
        if (!SectionMgr.canCreateProp) return;

        BirthSpec birthSpec = (BirthSpec)pArgs[0];
        if (birthSpec.Parent == null)
        {
            Debug.LogError("birthSpec parent is null");
            return;
        }

        GameObject go = pAssetResout.CreateGameObject();
        go.transform.position = birthSpec.Position;
        go.transform.rotation = birthSpec.Rotation;
        go.transform.localScale = Vector3.one;
        go.transform.parent = birthSpec.Parent;

        PlayFx(birthSpec.Id, go.transform);

        HandleType handleType = (HandleType)CsvTable<CSVProp>.GetRow(birthSpec.Id).HandleType;
        int modelId = CsvTable<CSVProp>.GetRow(birthSpec.Id).ModelId;

        // The new object is stored and then picked back, and the key of that pick becomes the
        // behaviour's Index, which Recycle later hands to the pool.
        ObjectPoolManger.GetInstance().StoreObj(modelId, go);
        KeyValuePair<int, GameObject> pkv = ObjectPoolManger.GetInstance().PickObj(modelId);

        PropObject po = go.AddComponent<PropObject>();
        po.PropId = birthSpec.Id;
        switch (handleType)
        {
            case HandleType.Coin:
                go.AddComponent<SphereCollider>().radius = 1f;
                go.layer = 16;
                break;
            case HandleType.RandomBox:
                go.AddComponent<SphereCollider>().radius = 1.2f;
                break;
        }

        PickUpHandleType type = (PickUpHandleType)CsvTable<CSVProp>.GetRow(birthSpec.Id).Type;
        if (type == PickUpHandleType.EnergyBox)
        {
            go.AddComponent<SphereCollider>().radius = 1.2f;
        }

        go.tag = "Prop";
        go.layer = LayerMask.NameToLayer("Prop");

        // The factory chooses the behaviour type from the same handle type that chose the collider
        // above.
        PropBehaviour pb = PropBehaviourFactory.AddComponent(go, handleType);
        pb.Id = modelId;
        pb.Index = pkv.Key;
        pb.PropId = birthSpec.Id;
        pb.SetProp();
    }

    void PlayFx(int propId, Transform parent)
    {
        int modelId = CsvTable<CSVProp>.GetRow(propId).ModelId;
        int fxId = CsvTable<Model>.GetRow(modelId).FxId;
        // A FxId of 0 means the model has no effect.
        if (fxId != 0)
        {
            FxLoder fx = new FxLoder();
            fx.LoadFx(fxId, parent, true);
        }
    }

}
