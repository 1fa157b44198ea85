/*
 * Test harness: pressing K starts the looping clip on this object's AudioSource and steps its
 * pitch up by Rate at even intervals over AnimTime.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PicthTest : MonoBehaviour
{
    //最大频率
    public float MaxPitch;

    //最小频率
    public float MinPitch;

    //动画时间
    public float AnimTime;

    //频率变化速率
    public float Rate;

    private AudioSource m_AudioSource;

    private AudioClip m_AudioClip;

    void Start()
    {
        m_AudioSource = GetComponent<AudioSource>();
        if (!m_AudioSource) { return; };
        m_AudioClip = m_AudioSource.audio.clip;
        if (!m_AudioClip) { return; };
        m_AudioSource.audio.loop = true;
        m_AudioSource.audio.pitch = MinPitch;
    }

    void Update()
    {
        // 测试代码
        if (Input.GetKeyDown(KeyCode.K))
        {
            m_AudioSource.audio.Play();
            StartCoroutine(PitchChange());
        }
    }

    IEnumerator PitchChange()
    {
        // The step interval is AnimTime divided by the step count: Min 0.9, Max 1.7 and Rate 0.1
        // give 8 steps, so AnimTime 2 gives 0.25 s per step; AnimTime itself is counted down.
        float _rateTime = AnimTime / ((MaxPitch - MinPitch) / Rate);
        while (AnimTime > 0)
        {
            yield return new WaitForSeconds(_rateTime);
            AnimTime -= _rateTime;
            m_AudioSource.audio.pitch += Rate;
        }
    }
}
