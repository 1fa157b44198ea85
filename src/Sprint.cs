/*
 * Handles the transformation special buff. SpBuffStart sets isTransform and, if the player can
 * transform, plays a transform-then-run animation on the model's body child. It also loads the
 * transformation effect asynchronously. SpBuffEnd plays the transform_car animation and hands
 * CgAnim a TransformCar callback that reverts the player and clears isTransform.
 */
using UnityEngine;


public delegate void TimerEndHandle(params object[] pArgs);

public class Sprint : SpBuff
{
    public static bool isTransform = false;
    
    public GameObject m_TransformBody;

    private Animator m_Animator;

    //变身效果的Root
    private GameObject m_TransFxObj;

    //车身Body动作的GameObject
    private GameObject m_AnimObj;

    public Sprint(float pTransformTime)
	{
		SpriteName = "daoJu_KuangBiao";
       m_PlayerCar = PlayerManager.GetPlayer().CarBody;
    }

    public override void SpBuffStart()
    {
        // The flag is set before the attempt; if TryTransorm fails, m_TransformBody stays unset
        // and SpBuffEnd clears the flag through its early branch.
        isTransform = true;

        if (PlayerManager.GetPlayer().TryTransorm())
        {
            m_TransformBody = PlayerManager.GetPlayer().MeshModel;
            if (!m_TransformBody)
            {
                return;
            }

            //找到动作的及部分.
            m_AnimObj = m_TransformBody.transform.FindChild("body").gameObject;
            if (!m_AnimObj)
            {
                return;
            }

            //创建动作数据
            AniData[] mAniDatas = new AniData[2];
            mAniDatas[0] = new AniData();

            // The transform step starts at time 0 at normal speed, and the run step at time 100 at
            // speed 1.3.
            mAniDatas[0].animTime = 0;
            mAniDatas[0].Speed = 1;
            mAniDatas[0].cgAnimType = CgAnimType.transform;

            mAniDatas[1] = new AniData();

            mAniDatas[1].animTime = 100f;
            mAniDatas[1].Speed = 1.3f;
            mAniDatas[1].cgAnimType = CgAnimType.run;

            // The events array has one entry per step: null for the transform step, then
            // PlayTransformAudio.
            CgEventHandle[] mEvents = new CgEventHandle[2];
            mEvents[0] = null;
            mEvents[1] = new CgEventHandle(PlayTransformAudio);



            CgAnimInfo mAnimInfo = new CgAnimInfo(m_AnimObj, mAniDatas, mEvents);

            CgAnim m_CgAnim = new CgAnim(mAnimInfo);

            m_CgAnim.Play();

            BirthFx();
        }
    }

    private void PlayTransformAudio()
    {
        AudioManager.Instance.PlayAudio(Config.TransformAudio);
    }

    public override void SpBuffEnd()
    {
        // With no transformed body there is nothing to animate back, so only the flag is cleared.
        if (!m_TransformBody)
        {
            isTransform = false;
            return;
        }

        AniData[] mAniDatas = new AniData[1];
        mAniDatas[0] = new AniData();

        mAniDatas[0].animTime = 0;
        mAniDatas[0].Speed = 1;
        mAniDatas[0].cgAnimType = CgAnimType.transform_car;
        CgEventHandle[] mEvents = { new CgEventHandle(PlayTransformAudio) };


        CgAnimInfo mAnimInfo = new CgAnimInfo(m_AnimObj, mAniDatas, mEvents);
        TimerEndHandle action = new TimerEndHandle(TransformCar);
        CgAnim m_CgAnim = new CgAnim(mAnimInfo,action);

        m_CgAnim.Play();
    }

    private void TransformCar(params object[] pArgs)
    {        
        // When the body is gone, reverting is skipped and isTransform is left unchanged.
        if (!m_TransformBody)
        {
            return;
        }

        PlayerManager.GetPlayer().StopTransorm();
        isTransform=false;
    }

    private void BirthFx()
    {
        // The effect's asset path comes from the Effect table row Config.TransFx, and the load
        // finishes in FinishBirthFx.
        string mPath = CsvTable<Effect>.GetRow(Config.TransFx).AssetPath;

        AssetManager.LoadAsync(this, mPath, FinishBirthFx, AssetGroup.SceneElement);
    }

    private void FinishBirthFx(AssetResOut pAssetResout, params object[] pArgs)
    {
        // Only the first completed load creates the effect, placed at the origin of the body's Fx
        // child with no rotation and unit scale; if Fx is missing, the effect is left unparented.
        if (m_TransFxObj == null)
        {
            m_TransFxObj = pAssetResout.CreateGameObject();
            if (!m_TransFxObj)
            {
                return;
            }

            Transform mParent = ToolDispose.GetChild(m_TransformBody.transform, "Fx");
            if (!mParent)
            {
                return;
            }

            m_TransFxObj.transform.parent = mParent;
            m_TransFxObj.transform.localPosition = Vector3.zero;
            m_TransFxObj.transform.localRotation = Quaternion.Euler(0f, 0f, 0f);
            m_TransFxObj.transform.localScale = Vector3.one;
        }
    }
}
