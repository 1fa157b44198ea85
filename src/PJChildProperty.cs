/// <summary>
/// One property a part gives: the PeiJianProperty id and its values (values[0] is the bonus).
/// </summary>
public class PJChildProperty
{
    public int pID;
    public float[] values;

    /// <summary>
    /// Stacks another bonus of the same property onto this one, value by value.
    /// </summary>
    public void DieJia(PJChildProperty pOther)
    {
        if (values == null || values.Length < pOther.values.Length)
        {
            float[] grown = new float[pOther.values.Length];
            if (values != null)
            {
                values.CopyTo(grown, 0);
            }
            values = grown;
        }
        for (int i = 0; i < pOther.values.Length; i++)
        {
            values[i] += pOther.values[i];
        }
    }
}
