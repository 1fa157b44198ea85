/*
 * Keeps two grab effects attached to the player's car body, one for coins and one for other
 * pickups. Pickup effects then switch between them. Init loads both assets asynchronously, and
 * BirtGatFx stores each one in a static slot as it arrives. The show methods do nothing for a slot
 * that is not loaded yet.
 */
using UnityEngine;

public class GatFxManager
{
    public static GatFxManager Instance = new GatFxManager();

    private static GameObject m_CoinGatFx = null;
    private static GameObject m_SpGatFx = null;

    /// <summary>
    /// If there is no player or car body, this returns early and both slots stay empty, so later
    /// show calls change nothing.
    /// </summary>
    public void Init()
    {
        PlayerObject player = PlayerManager.GetPlayer();
        if(player == null || player.CarBody == null)
        {
            return;
        }
        Transform parent = PlayerManager.GetPlayer().CarBody.transform;

        // 金币
        string path = CsvTable<Effect>.GetRow(Config.GatGold).AssetPath;
        // The trailing 0 or 1 tells BirtGatFx which slot the loaded object fills, and the car body
        // becomes its parent.
        AssetManager.LoadAsync(this, path, BirtGatFx, AssetLoadFlag.AssetOnly, 0, parent);

        // 能量
        path = CsvTable<Effect>.GetRow(Config.GatEnergy).AssetPath;
        AssetManager.LoadAsync(this, path, BirtGatFx, AssetLoadFlag.AssetOnly, 1, parent);
    }

    /// <summary>
    /// Resets the object's local position, rotation and scale under the car body so the effect sits
    /// on the car.
    /// </summary>
    private void BirtGatFx(AssetResOut pAssetResout, params object[] pArgs)
    {
        GameObject gatFx = pAssetResout.CreateGameObject();
        if(gatFx)
        {
            gatFx.transform.parent = (Transform)pArgs[1];
            gatFx.transform.localPosition = Vector3.zero;
            gatFx.transform.localRotation = Quaternion.Euler(Vector3.zero);
            gatFx.transform.localScale = Vector3.one;

            // The effect starts hidden and is only turned on by ShowCoinFx or ShowSpFx.
            gatFx.SetActive(false);

            // Any tag other than 0 fills the special-effect slot.
            if((int)pArgs[0] == 0)
            {
                m_CoinGatFx = gatFx;
            }
            else
            {
                m_SpGatFx = gatFx;
            }
        }
    }

    /// <summary>
    /// HitFx first turns both effects off, so the coin effect is turned off and then back on even
    /// if it was already showing.
    /// </summary>
    public static void ShowCoinFx()
    {
        HitFx();
        if(m_CoinGatFx)
        {
            m_CoinGatFx.SetActive(true);
        }

        if(m_SpGatFx)
        {
            m_SpGatFx.SetActive(false);
        }
    }

    /// <summary>
    /// This mirrors ShowCoinFx: both effects go off, and then only the special effect is turned on.
    /// </summary>
    public static void ShowSpFx()
    {
        HitFx();
        if (m_CoinGatFx)
        {
            m_CoinGatFx.SetActive(false);
        }

        if (m_SpGatFx)
        {
            m_SpGatFx.SetActive(true);
        }
    }

    /// <summary>
    /// Hides both effects. Each empty slot is skipped.
    /// </summary>
    public static void HitFx()
    {
        if (m_CoinGatFx)
        {
            m_CoinGatFx.SetActive(false);
        }

        if (m_SpGatFx)
        {
            m_SpGatFx.SetActive(false);
        }
    }
}
