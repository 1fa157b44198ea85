/*
 * Applies the phantom buff. It sets isPhantom and switches the car's Mesh renderer to a copy of
 * its material using the Mobile/Particles/Additive shader. OnEnd clears the flag and restores the
 * player's car material if a player exists.
 */
using UnityEngine;

public class Phantom : BuffEffect
{
    private GameObject m_PlayerCar;
    private Material m_CurMat;
    private Shader m_CurShader;
    private Shader m_RepShader;
    private Transform m_MatTrans;

    public Phantom()
    {
        m_PlayerCar = PlayerManager.GetPlayer().MeshModel;
        m_MatTrans = ToolDispose.GetChild(m_PlayerCar.transform, "Mesh");
        // Copied once at construction, so the shader change affects only the copy.
        m_CurMat = new Material(m_MatTrans.renderer.material);
        m_RepShader = Shader.Find("Mobile/Particles/Additive");
    }

    public override void OnStart()
    {
        BuffManager.Instnace.isPhantom = true;

        m_MatTrans.renderer.material = m_CurMat;
        m_MatTrans.renderer.material.shader = m_RepShader;
    }

    public override void OnEnd()
    {
        BuffManager.Instnace.isPhantom = false;

        if (PlayerManager.GetPlayer() != null)
        {
            m_MatTrans.renderer.material = PlayerManager.GetPlayer().GetCarMaterial();
        }
    }


}
