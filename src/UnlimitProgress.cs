/*
 * Progress bar for the endless race that places the player between the last gas station passed and
 * the next one.
 */
using System.Collections.Generic;

public class UnlimitProgress: RaceProgressBase
{
    float nextGasStation;
    int passStations;
    public UILabel lbStationcount;

    public void SetGasStation(float pos)
    {
        start = nextGasStation;
        nextGasStation = pos;
        passStations += 1;
        lbStationcount.text = "X" + passStations;
        if (parent != null)
        {
            parent.SetActive(true);
        }
    }

    float start = -1;

    public override void OnUpdate(float playerPos, List<float> npcsProgress)
    {
        UpdatePlayer(playerPos);
    }

    protected void UpdatePlayer(float playerPos)
    {
        // E.g. start 100, next station 300 and the player at 200 give 0.5; the first SetGasStation
        // sets start to 0, the default of nextGasStation.
        float value = (playerPos - start) / (nextGasStation - start);
        player.Update(value);
    }

    protected override void OnDisable()
    {
        base.OnDisable();
        passStations = 0;
        lbStationcount.text = passStations.ToString();
    }
}
