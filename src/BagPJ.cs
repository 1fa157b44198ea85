/// <summary>
/// One stack of parts in the bag: part id, its grade (PeiJian.Color), how many, and its cell (its
/// place in PeiJianSave.pjs).
/// </summary>
public class BagPJ
{
    public int id;
    public int color;
    public int count;
    public int cellID;
}
