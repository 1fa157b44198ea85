/*
 * Keeps the car, girl and weapon tab buttons packed together. Init records their three starting
 * positions, and it must run before OnReflesh. OnReflesh visits the tabs in that same order, hides
 * any tab whose page has no content, and moves each visible tab into the next recorded slot.
 */
using System;
using UnityEngine;

[System.Serializable]
public class EquipTabWindow
{ 
    public QuickCarTab car;  
    public QuickGirlTab girl;
    public QuickWeaponTab weapon; 

    private Vector3[] poses;
    private int index;

    #region Call
    // Called by UIReady.Awake()
    public void Init()
    {
        poses = new Vector3[] {
            car.tab.localPosition,
            girl.tab.localPosition, 
            weapon.tab.localPosition 
        };
    }

    protected void ShowTab<T>(EquipTabContent<T> page) where T : QuickGrid 
    {  
        page.tab.gameObject.SetActive(page.isAnyContent);

        if (page.isAnyContent)
        {
            // set tab pos
            page.tab.localPosition = poses[index]; 
            // For example, if the girl tab has no content, the weapon tab takes the second slot.
            index++;
        } 
    } 
      
    public void OnReflesh()
    {
        index = 0;

        ShowTab(car);
        ShowTab(girl);
        ShowTab(weapon);
    }
    #endregion
}
