/*
 * Fires a beam weapon whose shot waits on an animation two levels above this transform. Shoot asks
 * the BossAnimator to play the weapon animation with DoShoot as its callback. DoShoot shows the
 * fire effect, and 0.8 seconds later it starts an asynchronous load of the beam. Once loaded, each
 * of the two beam parts is stretched to the ammunition Distance over 0.3 seconds, held for 0.3
 * seconds, then narrowed to zero over 0.3 seconds. That last tween calls StopShoot, which destroys
 * the beam, hides the effect, kills the recorded tweens and stops all coroutines. A
 * self-restarting coroutine scrolls each part's texture the whole time.
 */
using UnityEngine;
using System.Collections;
using Holoville.HOTween;
using System.Collections.Generic;

public class ShootHELWMono : ShootAmmunitionMono
{
    /// <summary>
    /// The two beam parts, "ttzmchang" and "Particle", which are stretched and scrolled together.
    /// </summary>
    private Transform[] m_uvTexture;
    private GameObject m_LaserObj;
    /// <summary>
    /// Every tween started, so StopShoot can kill them.
    /// </summary>
    private List<Tweener> teweener;
    /// <summary>
    /// This field hides the base m_FxLoder, and ShowFireFx below is declared without override.
    /// Calls made through a ShootAmmunitionMono reference therefore run the base's empty
    /// ShowFireFx.
    /// </summary>
    private FxLoder m_FxLoder;
    private GameObject m_FirePoint;
    private GameObject m_FireFxPoint;

    void Start()
    {
    }

    public override void Init()
    {
        base.Init();
        teweener = new List<Tweener>();
        m_FirePoint = new GameObject();
        m_FireFxPoint = new GameObject();

        m_FirePoint.transform.parent = FirePoint;
        m_FireFxPoint.transform.parent = FireFxPoint;

        m_FirePoint.transform.localPosition = new Vector3(FirePoint.localPosition.x, 0, 0);
        m_FireFxPoint.transform.localPosition = new Vector3(FireFxPoint.localPosition.x, 0, 0);
    }

    public override void Shoot()
    {
        BossAnimator _Animation = transform.parent.parent.GetComponent<BossAnimator>();

        // Without a BossAnimator on that ancestor, Shoot does nothing.
        if (_Animation)
        {
            _Animation.PlayWeaponAnimation(DoShoot, null);
        }
    }

    public void DoShoot(object[] args)
    {
        ShowFireFx();
        StartCoroutine(DoLoadLaser());
    }

    public override void StopShoot()
    {
        if (m_LaserObj != null)
        {
            Destroy(m_LaserObj);
        }

        if (m_FxLoder != null)
        {
            m_FxLoder.SetFxObjActive(false);
        }

        foreach (Tweener t in teweener)
        {
            t.Kill();
        }
        StopAllCoroutines();
    }

    private IEnumerator DoLoadLaser()
    {
        yield return new WaitForSeconds(0.8f);
        LoadLaser();
    }

    private void LoadLaser()
    {
        var _path = CsvTable<Model>.GetRow(ammunitionData.ModelId).AssetPath;
        AssetManager.LoadAsync(this, _path, FinishLoad);
    }

    private void FinishLoad(AssetResOut pAssetResout, params object[] pArgs)
    {
        m_LaserObj = pAssetResout.CreateGameObject();
        m_LaserObj.transform.parent = m_FirePoint.transform;
        m_LaserObj.transform.localPosition = Vector3.zero;
        m_LaserObj.transform.localScale = new Vector3(1, 1, 1);

        m_uvTexture = new Transform[2];
        m_uvTexture[0] = m_LaserObj.transform.FindChild("ttzmchang");
        // Each part starts with z scale 0 and y scale 1 but keeps its width, so FitDistance can
        // grow it along z.
        m_uvTexture[0].localScale = new Vector3(m_uvTexture[0].localScale.x, 1, 0);
        m_uvTexture[0].tag = "MonsterBullet";

        m_uvTexture[1] = m_LaserObj.transform.FindChild("Particle");
        m_uvTexture[1].localScale = new Vector3(m_uvTexture[1].localScale.x, 1, 0);

        AmmunitionInfo _info = m_uvTexture[0].gameObject.AddComponent<AmmunitionInfo>();
        _info.ammunitionData = ammunitionData;
        _info.Type = WeaponType.Laser;

        FitDistance(ammunitionData.Distance, m_uvTexture[0]);
        FitDistance(ammunitionData.Distance, m_uvTexture[1]);
        StartCoroutine(PlayUVAnim(m_uvTexture[0]));
        StartCoroutine(PlayUVAnim(m_uvTexture[1]));
    }

    private void FitDistance(float distance, Transform texture)
    {
        // Tweens z scale from 0 to Distance over 0.3 s with a cubic ease-in; on completion the
        // texture is passed to ShootEnd.
        Tweener t = HOTween.To(texture, 0.3f,
                                new TweenParms().Prop("localScale", new Vector3(texture.localScale.x, 1, distance))
                                .AutoKill(true)
                                .Ease(EaseType.EaseInCubic)
                                .OnComplete(ShootEnd, texture) // And a complete callback (with a single param)
                                );
        teweener.Add(t);
    }

    private IEnumerator DoShootEnd(Transform texture)
    {
        yield return new WaitForSeconds(0.3f);
        // After a 0.3 s hold, x scale goes to 0, narrowing the part, and completion calls
        // StopShoot.
        Tweener t = HOTween.To(texture, 0.3f,
                                new TweenParms().Prop("localScale", new Vector3(0, 1, texture.localScale.z))
                                .AutoKill(true)
                                .Ease(EaseType.EaseInCubic)
                                .OnComplete(StopShoot)
                                );
        teweener.Add(t);
    }

    void ShootEnd(TweenEvent pData)
    {
        // HOTween returns the OnComplete argument inside an object array; the texture is its first
        // element.
        StartCoroutine(DoShootEnd((Transform)(((object[])pData.parms)[0])));
    }

    public void ShowFireFx()
    {
        if (m_FxLoder == null)
        {
            m_FxLoder = new FxLoder();
            m_FxLoder.LoadFx(ammunitionData.FireFxId, m_FireFxPoint.transform, true);
        }
        else
        {
            m_FxLoder.SetFxObjActive(true);
        }
    }

    IEnumerator PlayUVAnim(Transform texture)
    {
        yield return new WaitForSeconds(0.01f);
        // Every 0.01 s (at most once per frame) the texture's v offset drops by 0.05, for example
        // 0, then -0.05, then -0.10, which scrolls the beam. The coroutine restarts itself and
        // ends only through StopAllCoroutines or destruction.
        texture.renderer.material.mainTextureOffset = new Vector2(texture.renderer.material.mainTextureOffset.x, texture.renderer.material.mainTextureOffset.y - 0.05f);
        StartCoroutine(PlayUVAnim(texture));
    }

    void Update()
    {
        FollowCarBody();
    }
}
