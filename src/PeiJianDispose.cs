/// <summary>
/// Part bonuses a race adds on top of PlayerInfo.carProperty. CarGlobal.LoadEnhance already counts
/// the parts into carProperty, so only the overtake boost, which the race reads from here alone,
/// is taken from the parts of the car in use. Init runs when a level scene is set up.
/// </summary>
public class PeiJianDispose
{
    private static PeiJianDispose mInstance = new PeiJianDispose();

    public static PeiJianDispose instance { get { return mInstance; } }

    public CarProperty atbs = new CarProperty();

    public void Init()
    {
        atbs = new CarProperty();
        atbs.ot = (int)PlayerInfo.GetPjProperty(Pj_PType.ot);
    }
}
