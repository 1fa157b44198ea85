/*
 * Applies the invisibility buff. The constructor finds the car's Mesh child, each direct child
 * whose name contains WHEEL, and car_rx7_lights. It also copies the mesh material and looks up the
 * Unlit/RimMode shader. OnStart sets isPhantom and gives those renderers the copy with the rim
 * shader, and OnEnd restores the player's car and wheel materials.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Invisible : BuffEffect
{
    private GameObject m_PlayerCar;
    private Material m_CurMat;
    private Shader m_CurShader;
    private Shader m_RepShader;
    private Transform m_MatTrans;
    private List<Transform> m_MatTransCarWheels = new List<Transform>();
    private Transform m_MatTransCar_rx7_lights;

    public Invisible()
    {
        m_PlayerCar = PlayerManager.GetPlayer().MeshModel;
        m_MatTrans = ToolDispose.GetChild(m_PlayerCar.transform, "Mesh");


        foreach (Transform tf in m_PlayerCar.transform)
        {
            // Upper-casing the name makes the match ignore case, so both Wheel_FL and rear_wheel
            // count.
            string lowerName = tf.name.ToUpper();
            if (lowerName.Contains("WHEEL"))
            {
                m_MatTransCarWheels.Add(tf);
            }
        }
        m_MatTransCar_rx7_lights = ToolDispose.GetChild(m_PlayerCar.transform, "car_rx7_lights");

        
        // Making a copy means that changing its shader leaves the car's own material as it was.
        m_CurMat = new Material(m_MatTrans.renderer.material);
        m_RepShader = Shader.Find("Unlit/RimMode");
    }

    public override void OnStart()
    {
        BuffManager.Instnace.isPhantom = true;

        m_MatTrans.renderer.material = m_CurMat;
        m_MatTrans.renderer.material.shader = m_RepShader;

        for (int i = 0; i < m_MatTransCarWheels.Count; i++)
        {
            // For the buff's duration the wheels and lights use the body material copy, not their
            // own materials.
            m_MatTransCarWheels[i].renderer.material = m_CurMat;
            m_MatTransCarWheels[i].renderer.material.shader = m_RepShader;
        }
        
        if (m_MatTransCar_rx7_lights != null)
        {
            m_MatTransCar_rx7_lights.renderer.material = m_CurMat;
            m_MatTransCar_rx7_lights.renderer.material.shader = m_RepShader;
        }
    }

    public override void OnEnd()
    {
        BuffManager.Instnace.isPhantom = false;

        // Without a player nothing is restored, though the flag is already cleared.
        if (PlayerManager.GetPlayer() == null)
        {
            return;
        }

        m_MatTrans.renderer.material = PlayerManager.GetPlayer().GetCarMaterial();

        for (int i = 0; i < m_MatTransCarWheels.Count; i ++)
        {
            m_MatTransCarWheels[i].renderer.material = PlayerManager.GetPlayer().GetCarWheelMaterial();
        }
        
        if (m_MatTransCar_rx7_lights != null)
        {
            m_MatTransCar_rx7_lights.renderer.material = PlayerManager.GetPlayer().GetCarMaterial();
        }
    }


}
