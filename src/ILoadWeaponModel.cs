/*
 * A contract to load a weapon model from a modelId and an fxid.
 */
using UnityEngine;

public interface ILoadWeaponModel
{
    void LoadModel(int modelId, int fxid);
}
