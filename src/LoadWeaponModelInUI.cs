/*
 * Shows a pair of weapon or wing models on a car in a UI preview: one under a left attach point
 * and a mirrored one under the right. Models load asynchronously and are cached per weapon id,
 * with the objects in m_mapWeapons and their Animators in m_mapAnimators, so ChangeWeapon can
 * switch between loaded pairs by toggling them. ChangeCar moves the current pair to another car,
 * ReleaseWeapon detaches the pair and sends it off with physics, and Clear destroys everything
 * cached. LoadWeapon or JustLoadWing must run first, because the other methods index the maps by
 * m_CurWeaponId.
 */
using UnityEngine;
using System.Collections.Generic;

public class LoadWeaponModelInUI
{
    /// <summary>
    /// Attach points found under the car; looked up again on each load and car change.
    /// </summary>
    Transform m_WeaponPointL;
    Transform m_WeaponPointR;

    int m_ModelId;

    Dictionary<int, Animator[]> m_mapAnimators;

    Dictionary<int, GameObject[]> m_mapWeapons;
    GameObject m_CurCar;
    int m_CurWeaponId;

    int id0 = -1;


    public LoadWeaponModelInUI()
    {
        m_mapWeapons = new Dictionary<int, GameObject[]>();
        m_mapAnimators = new Dictionary<int, Animator[]>();
    }

    /// <summary>
    /// 武器轨迹预览
    /// </summary>
    /// <param name="car"></param>
    /// <param name="weaponId"></param>
    public void LoadWeapon(GameObject car, int weaponId)
    {
        m_CurCar = car;
        m_CurWeaponId = weaponId;
        // The model id comes from the entry keyed 1 in this weapon's spec dictionary.
        m_ModelId = WeaponManager.Instance.GetWeaponSpecDict()[weaponId][1].GetModelId();

        // Dictionary.Add throws if this id is already cached; ChangeWeapon calls here only for ids
        // it does not yet hold.
        m_mapWeapons.Add(weaponId, new GameObject[2]);
        m_mapAnimators.Add(weaponId, new Animator[2]);

        SetWeaponPoint(car);

        // Slot 0 is the left model and slot 1 the right; the two loads run independently, so
        // either may finish first.
        Doload(m_WeaponPointL, 0);
        Doload(m_WeaponPointR, 1);

    }


    /// <summary>
    /// 只装载翅膀
    /// </summary>
    /// <param name="car"></param>
    /// <param name="wingModelId"></param>
    public void JustLoadWing(GameObject car, int wingModelId)
    {
        m_CurCar = car;
        m_CurWeaponId = wingModelId;
        m_ModelId = wingModelId;

        m_mapWeapons.Add(wingModelId, new GameObject[2]);
        m_mapAnimators.Add(wingModelId, new Animator[2]);

        SetWeaponPoint(car);

        Doload(m_WeaponPointL, 0);
        Doload(m_WeaponPointR, 1);

    }

    void SetWeaponPoint(GameObject car)
    {
        // FindChild returns null for a missing point, and the model is then placed at the scene
        // root.
        m_WeaponPointL = ToolDispose.FirstChildLevel(car, 3).transform.FindChild("WeaponPointL");
        m_WeaponPointR = ToolDispose.FirstChildLevel(car, 3).transform.FindChild("WeaponPointR");
    }

    void CloseCurWeapon()
    {
        // Both slots must have finished loading; an empty slot is null and SetActive on it throws.
        m_mapWeapons[m_CurWeaponId][0].SetActive(false);
        m_mapWeapons[m_CurWeaponId][1].SetActive(false);
    }

    void OpenCurWeapon()
    {
        m_mapWeapons[m_CurWeaponId][0].SetActive(true);
        m_mapWeapons[m_CurWeaponId][1].SetActive(true);
    }


    void Doload(Transform parent, int index)
    {
        string path = CsvTable<Model>.GetRow(m_ModelId).AssetPath;
        // Passing m_CurWeaponId with the request ties the result to the weapon that asked for it.
        AssetManager.LoadAsync(this, path, new LoadCallBack(FinishLoadModel), 2, parent, index, m_CurWeaponId);
    }

    void FinishLoadModel(AssetResOut pAssetResout, params object[] pArgs)
    {
        // The result is stored under the weapon id that was current when the load was started.
        int index = (int)pArgs[1];
        int weaponId = (int)pArgs[2];
        GameObject obj = pAssetResout.CreateGameObject();

        obj.transform.parent = (Transform)pArgs[0];
        obj.transform.localPosition = Vector3.zero;
        obj.transform.localRotation = Quaternion.Euler(Vector3.zero);

        // The right slot is mirrored by a negative x scale, and its completion alone sets the
        // UIReady flag, whether or not the left slot is done.
        if (index == 1)
        {
            obj.transform.localScale = new Vector3(-1, 1, 1);
            UIManager.GetUI<UIReady>(true).m_bLoadWeaponFinished = true;
        }
        else
        {
            obj.transform.localScale = Vector3.one;
        }

        m_mapWeapons[weaponId][index] = obj;
        m_mapAnimators[weaponId][index] = obj.GetComponentInChildren<Animator>();

        if (m_mapAnimators[weaponId][index])
        {
            // The controller named "weapon" from Resources replaces the model's own before the
            // play trigger fires.
            m_mapAnimators[weaponId][index].runtimeAnimatorController = Resources.Load("weapon") as RuntimeAnimatorController;
            m_mapAnimators[weaponId][index].SetTrigger("play");
        }

    }


    /// <summary>
    /// 射出武器
    /// </summary>
    public void ReleaseWeapon(float detaSpeed, float angleDeta, float timeDisappear, float detaPosX, LoadWeaponModelInUI lwmi)
    {

        //为武器添加刚体
        GameObject obj1 = m_mapWeapons[m_CurWeaponId][0];
        GameObject obj2 = m_mapWeapons[m_CurWeaponId][1];

        // Speed is the magnitude of the player car root's CharacterController velocity, so a
        // stationary car launches the models with zero velocity.
        CharacterController cc = PlayerManager.GetPlayer().CarBody.transform.root.gameObject.GetComponent<CharacterController>();

        float speed = Vector3.Magnitude(cc.velocity);

        obj1.transform.localPosition += new Vector3(-detaPosX, 0, 0);
        Rigidbody rb1 = obj1.AddComponent<Rigidbody>();
        rb1.useGravity = false;
        // Example: angleDeta 36 gives x 0.1, so with speed 20 the left model gets local velocity
        // (-2, 0, 20) and the right one (2, 0, 20), spreading the two apart.
        float x = angleDeta / 360;
        Vector3 offset = Vector3.forward + new Vector3(-x, 0, 0);
        // The direction is turned into world space while the model is still parented, so the car's
        // current orientation is used.
        rb1.velocity = obj1.transform.TransformDirection(offset * speed);
        // Detached after the velocity is set; the models stay in m_mapWeapons, so Clear can still
        // destroy them.
        obj1.transform.parent = null;

        RoleFollowMove rfm = obj1.AddComponent<RoleFollowMove>();
        rfm.targetFollowed = PlayerManager.GetPlayer().CarBody.transform.root.gameObject;
        rfm.detaSpeed = detaSpeed;
        rfm.timeLife = timeDisappear;

        obj2.transform.localPosition += new Vector3(detaPosX, 0, 0);
        Rigidbody rb2 = obj2.AddComponent<Rigidbody>();
        rb2.useGravity = false;
        offset = Vector3.forward + new Vector3(x, 0, 0);
        rb2.velocity = obj2.transform.TransformDirection(offset * speed);
        obj2.transform.parent = null;

        RoleFollowMove rfm2 = obj2.AddComponent<RoleFollowMove>();
        rfm2.targetFollowed = PlayerManager.GetPlayer().CarBody.transform.root.gameObject;
        rfm2.detaSpeed = detaSpeed;
        rfm2.timeLife = timeDisappear;

    }

    void EndToBottom(Holoville.HOTween.TweenEvent e)
    {
        // The tween's parms array carries the instance to clear at index 0.
        LoadWeaponModelInUI wofu = (LoadWeaponModelInUI)((object[])e.parms)[0];
        wofu.Clear();
    }

    Vector3 GetPosByAngleDeta(Vector2 posBase, float angleBase, float angleDeta, float radius, bool isNegative = true)
    {
        Vector2 posEnd2 = GetPointByAngleDeta(posBase, angleBase, angleDeta, radius, isNegative);

        // Maps the 2D point onto the ground plane: x stays x, y becomes z, and height is 0.
        Vector3 posEnd = new Vector3(posEnd2.x, 0, posEnd2.y);

        return posEnd;
    }

    Vector2 GetPointByAngleDeta(Vector2 posBase, float angleBase, float angleDeta, float radius, bool isNegative = true)
    {
        Vector2 posEnd = Vector2.zero;
        float angleEnd = 0;

        if (isNegative)
        {
            angleEnd = angleBase - angleDeta;
        }
        else
        {
            angleEnd = angleBase + angleDeta;
        }

        // Degrees become radians through PI/180. Example: base (0,0), angleBase 90, angleDeta 30,
        // radius 2, negative gives angle 60 and point (-1, -1.73).
        posEnd = posBase + new Vector2((-radius * (Mathf.Cos(Mathf.PI / 180 * angleEnd))), -radius * (Mathf.Sin(Mathf.PI / 180 * angleEnd)));

        return posEnd;
    }

    public void PlayAnim(int weaponId)
    {
        // Unknown ids are ignored; null slots, for models still loading or without an Animator,
        // are skipped.
        if (m_mapAnimators.ContainsKey(weaponId))
        {
            if (m_mapAnimators[weaponId][0]) m_mapAnimators[weaponId][0].SetTrigger("play");
            if (m_mapAnimators[weaponId][1]) m_mapAnimators[weaponId][1].SetTrigger("play");
        }
    }

    /// <summary>
    /// 更换武器
    /// </summary>
    /// <param name="weaponId"></param>
    public void ChangeWeapon(int weaponId)
    {
        if (m_mapWeapons.ContainsKey(weaponId))
        {
            // Cached pair: hide the current one, show the requested one and replay its animation
            // without reloading.
            CloseCurWeapon();
            m_CurWeaponId = weaponId;
            OpenCurWeapon();
            PlayAnim(weaponId);
        }
        else
        {
            // The guard covers the case where nothing is cached for the current id, such as after
            // Clear; LoadWeapon then sets the new current id.
            if (m_mapWeapons.ContainsKey(m_CurWeaponId)) CloseCurWeapon();
            LoadWeapon(m_CurCar, weaponId);
        }
    }

    /// <summary>
    /// 更换车辆
    /// </summary>
    /// <param name="car"></param>
    public void ChangeCar(GameObject car)
    {
        // Nothing has been loaded yet, so there is nothing to move.
        if (m_mapWeapons.Count == 0)
        {
            return;
        }

        SetWeaponPoint(car);

        // Only the current pair moves; other cached pairs stay on the old car's points.
        m_mapWeapons[m_CurWeaponId][0].transform.parent = m_WeaponPointL;
        m_mapWeapons[m_CurWeaponId][1].transform.parent = m_WeaponPointR;

        m_mapWeapons[m_CurWeaponId][0].transform.localPosition = Vector3.zero;
        m_mapWeapons[m_CurWeaponId][1].transform.localPosition = Vector3.zero;

        // Local scale is left untouched, so the right model stays mirrored.
        m_mapWeapons[m_CurWeaponId][0].transform.localRotation = Quaternion.Euler(Vector3.zero);
        m_mapWeapons[m_CurWeaponId][1].transform.localRotation = Quaternion.Euler(Vector3.zero);

        PlayAnim(m_CurWeaponId);
    }

    public void Clear()
    {
        foreach (var pair in m_mapWeapons)
        {
            GameObject.Destroy(pair.Value[0]);
            GameObject.Destroy(pair.Value[1]);
        }
        // The maps are replaced rather than cleared, and m_CurWeaponId keeps its old value.
        m_mapWeapons = new Dictionary<int, GameObject[]>();
        m_mapAnimators = new Dictionary<int, Animator[]>();
    }
}
