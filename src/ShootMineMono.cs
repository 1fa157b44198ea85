/*
 * Places mines in lanes around a given position whenever the PlaceMine event fires. Start runs
 * Init and subscribes Place, and OnDestroy unsubscribes it. Shoot and StopShoot only trigger
 * ChangeMove events with different flag sets. Place picks one or two lanes at or next to the bomb
 * position and loads a mine asynchronously for each. Each mine's trigger name tells its
 * MineBehaviour which side of the bomb it is on.
 */
using UnityEngine;

public class ShootMineMono : ShootAmmunitionMono
{
    private bool m_canShoot;
    private void Start()
    {
        Init();
        m_canShoot = true;
        EventManager.RegisterEvent(EventKey.PlaceMine, new EventHandle(Place));
    }
    public override void Shoot()
    {
        EventManager.TriggerEvent(EventKey.ChangeMove, false, false, true);
    }
    public override void StopShoot()
    {
        base.StopShoot();
        EventManager.TriggerEvent(EventKey.ChangeMove, false, true, false);
    }

    private void Place(object[] args)
    {
        // args[0] must be a boxed int, or the cast throws.
        int _bombPos = (int)args[0];
        if (_bombPos == 0) //轮子不能放
            return;
        // Integer Random.Range excludes its upper bound, so one or two mines are placed.
        int _pos = UnityEngine.Random.Range(1, 3);
        int _lastPos = -1;
        for (int i = 0; i < _pos; i++)
        {
            // Each draw is passed the previous lane (starting at -1) and the bounds bombPos-1 and
            // bombPos+1. For bombPos 2, lane 1 maps to "MineL", 2 to "MineMid" and 3 to "MineR".
            _lastPos = ProbabilityTool.GetRandInt(_lastPos, _bombPos - 1, _bombPos + 1);

            if (_lastPos < _bombPos)
            {
                LoadMine(_lastPos, "MineL");
            }
            else if (_lastPos == _bombPos)
            {
                LoadMine(_lastPos, "MineMid");
            }
            else if (_lastPos > _bombPos)
            {
                LoadMine(_lastPos, "MineR");
            }
        }
    }

    private void LoadMine(int laneNum, string triggerName)
    {
        var _path = CsvTable<Model>.GetRow(ammunitionData.ModelId).AssetPath;
        // The trigger name goes through LoadAsync's extra arguments and comes back as args[0] in
        // FinishLoad.
        AssetManager.LoadAsync(this, _path, FinishLoad, 2, triggerName);
    }

    private void FinishLoad(AssetResOut pAssetResout, params object[] args)
    {
        GameObject _object = pAssetResout.CreateGameObject();
        _object.transform.parent = FirePoint.transform;
        _object.transform.localPosition = Vector3.zero;
        _object.tag = "MonsterBullet";

        MineBehaviour _behaviour = _object.AddComponent<MineBehaviour>();
        _behaviour.TriggerName = (string)args[0];
        _behaviour.FxId = ammunitionData.FireFxId;

        AmmunitionInfo _info = _object.AddComponent<AmmunitionInfo>();
        _info.ammunitionData = ammunitionData;
        _info.Type = WeaponType.Mine;

        Animator _anim = _object.GetComponent<Animator>();
        if (_anim == null)
            _anim = _object.AddComponent<Animator>();

        // The controller is loaded from Resources as "Torpedo" and replaces whatever controller
        // the asset had.
        _anim.runtimeAnimatorController = Resources.Load("Torpedo") as RuntimeAnimatorController;

        Transform _meshTrans = _object.transform.FindChild("Mesh");
        LoadFx(_meshTrans);
    }

    /// <summary>
    /// 加载炸弹放出后的特效
    /// </summary>
    private void LoadFx(Transform parent)
    {
        FxLoder _effect = new FxLoder();
        _effect.LoadFx(3009, parent, true);
    }

    private void OnDestroy()
    {
        EventManager.RemoveEvent(EventKey.PlaceMine, Place);
    }
}
