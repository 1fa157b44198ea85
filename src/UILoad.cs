/*
 * Runs the one-off steps that follow UI registration: registering UI changes, reading the
 * ResultControl, UI3D and CarSwitch instances, sending a first-play statistic, and telling Main
 * that loading has finished.
 */
using UnityEngine;
using System.Collections.Generic;

public class UILoad : MonoBehaviour
{
    private static UILoad m_Instance;

    private List<LoadUIData> m_LoadUIDataList;
    private Transform m_Parent;

    private static UILoad GetInstance()
    {
        if (m_Instance == null)
        {
            // On first use, the shared instance is added as a component to the main camera's
            // object.
            m_Instance = Camera.main.gameObject.AddComponent<UILoad>();
        }
        return m_Instance;
    }

    static void BeginCG()
    {
        int carId = Save.GetCarData().selected;
    }

    public static void AfterLoadUI()
    {
        UIChange.RegistUI();

        ResultControl resultControl = ResultControl.instance;
        UI3D ui3D = UI3D.instance;
        CarSwitch carSwitch = CarSwitch.instance;
        // beginCg is never changed, so Main.FinisLoadUI always receives false.
        bool beginCg = false;

        if (Save.GetSettingsData().isFirstPlay)
        {
            UIseLoader.SendTongJi("FirstEnterStart");
        }

        Main.FinisLoadUI(beginCg);
    }
}
