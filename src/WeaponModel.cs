/*
 * UI view that shows the selected car with the chosen weapon on it. Enabling displays the car
 * between the two arrows, turns it to a fixed angle and drives it through a manual CarShow
 * component. Each "Rechange" notification loads or swaps the weapon model. Disabling hides the
 * car, pauses CarShow and drops the weapon loader.
 */
using UnityEngine;

public class WeaponModel : UIWeaponEvent
{
    //物体模型
    LoadWeaponModelInUI m_LoadWeaponModel;
    GameObject car;
    public GameObject ArrowL;
    public GameObject ArrowR;
    CarShow carOp;

    #region 功能

    void Awake()
    {
        Init();
        AddEventHandler("Rechange", RechangeWeapon);
    }
    void OnEnable()
    {
		car = CarSwitch.instance.ShowSelectedCar(ArrowL.transform, ArrowR.transform, 0.3f);
        // CarShow is added once and reused on later enables.
        if (car != null && carOp == null)
		{
            carOp = gameObject.AddComponent<CarShow>();
            carOp.type = CarShow.ModelState.Manual;
            carOp.isBothType = false;
		}
        if (car != null)
		{
            car.transform.localRotation = Quaternion.Euler(new Vector3(0,-150,0));
		}
        if (carOp != null)
        {
            carOp.enabled = true;
            carOp.car = car.transform;
        }
    }
    void OnDisable()
    {
        if (car != null)
			car.SetActive(false);
        if (carOp != null)
            carOp.enabled = false;
        Clear();
    }
    #endregion

    public override void RechangeWeapon(object sender, EventArgsData e)
    {
        base.RechangeWeapon(sender, e);

        int weaponId = (int)e.Args[0];
        // The first event after enabling builds a loader bound to the current car; later ones only
        // change the weapon.
        if (m_LoadWeaponModel == null)
        {
            m_LoadWeaponModel = new LoadWeaponModelInUI();
            m_LoadWeaponModel.LoadWeapon(car, weaponId);
        }
        else
        {
            m_LoadWeaponModel.ChangeWeapon(weaponId);
        }
    }

    public void Clear()
    {
        if (m_LoadWeaponModel != null)
        {
            m_LoadWeaponModel.Clear();
            m_LoadWeaponModel = null;
        }
    }
}
