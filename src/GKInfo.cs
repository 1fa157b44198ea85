/// <summary>
/// Accumulates per-run statistics in a single GKInfoData record held behind GKInfo's static
/// read-only properties. Each Add method bumps one counter, and several of them also report the
/// same event to UnlimitScore.instance and, for overtakes, drift and big coins, to TaskDispose.
/// Counters keep growing until Clear swaps in a fresh zeroed record, so callers must clear between
/// runs to avoid carrying totals over.
/// </summary>
class GKInfoData
{

    public int overTakeCount;
    public int coinCount;
    /// <summary>
    /// Stored as an int, although GKInfo exposes it as a float property.
    /// </summary>
    public int driftLen;
    public int destoryCount;
    public int gasStationCount;
    public int checkPointCount;
    public int nitrogenCount;
    public int smallCoinCount;
    public int bigCoinCount;
    public int coinDuiCount;
    public float moveLen;
    /// <summary>
    /// The two NPC destruction counters have no getter in GKInfo; only scoring sees these events.
    /// </summary>
    public int npcsInJingSu;
    public int npcsInBattle;
}

public class GKInfo
{
    private static GKInfoData m_Instance = new GKInfoData();
    public static int overTakeCount { get { return m_Instance.overTakeCount; } }
    public static int coinCount { get { return m_Instance.coinCount; } }
    public static float driftLen { get { return m_Instance.driftLen; } }
    public static int destoryCount { get { return m_Instance.destoryCount; } }
    public static int gasStationCount { get { return m_Instance.gasStationCount; } }
    public static int checkPointCount { get { return m_Instance.checkPointCount; } }
    public static int nitrogenCount { get { return m_Instance.nitrogenCount; } }
    public static int smallCoinCount { get { return m_Instance.smallCoinCount; } }
    public static int bigCoinCount { get { return m_Instance.bigCoinCount; } }
    public static int coinDuiCount { get { return m_Instance.coinDuiCount; } }
    public static float moveLen { get { return m_Instance.moveLen; } }

    public static void Clear()
    {
        // Replacing the whole record resets every counter at once, including the two NPC counters
        // that have no getter.
        m_Instance = new GKInfoData();
    }


    public static void AddOverTake(int pContinuousCount)
    {
        // Adds the whole streak at once; a streak of 3 adds 3 here, to the score and to task
        // progress.
        m_Instance.overTakeCount += pContinuousCount;
        UnlimitScore.instance.Overtake(pContinuousCount);
        TaskDispose.UpgradeOverTakes(pContinuousCount);
    }

    public static void AddCoin(int PCoinCount)
    {
        // Only the counter changes; coins are not reported to scoring or tasks here.
        m_Instance.coinCount += PCoinCount;
    }

    public static void AddDrift(int pDriftLen)
    {
        m_Instance.driftLen += pDriftLen;
        UnlimitScore.instance.Drift(pDriftLen);
        TaskDispose.UpgradeDriftDis(pDriftLen);
    }

    public static void AddDestoryCar()
    {
        // Destroyed cars, check points and nitrogen only change their counters.
        m_Instance.destoryCount++;
    }

    public static void AddGasStation()
    {
        m_Instance.gasStationCount++;

        UnlimitScore.instance.PassGasStation(1);
    }

    public static void AddCheckPoint()
    {
        m_Instance.checkPointCount++;
    }

    public static void AddNitrogen()
    {
        m_Instance.nitrogenCount++;
    }

    public static void AddSmallCoin()
    {
        m_Instance.smallCoinCount++;

        UnlimitScore.instance.PickSmallCoins(1);
    }

    public static void AddBigCoin()
    {
        m_Instance.bigCoinCount++;

        UnlimitScore.instance.PickBigCoins(1);
        TaskDispose.UpgradeBigGolds(1);
    }

    public static void AddCoinDui()
    {
        m_Instance.coinDuiCount++;
        UnlimitScore.instance.PickCoinDui(1);
    }

    public static void AddMoveLen(float pMoveLen)
    {
        // The float total keeps fractions, but the score receives the distance truncated toward
        // zero. For example, a move of 0.8 adds 0.8 here and GoStraight(0) to the score.
        m_Instance.moveLen += pMoveLen;

        UnlimitScore.instance.GoStraight((int)pMoveLen);
    }

    public static void DestoryNpcInJingSu(int count = 1)
    {
        m_Instance.npcsInJingSu += count;
        UnlimitScore.instance.DestroyNPCInRace(1);
    }

    public static void DestoryNpcInBattle(int count = 1)
    {
        m_Instance.npcsInBattle += count;
        UnlimitScore.instance.DestroyNPCInBattle(1);
    }
}
