/*
 * On Start, reads the CSVProp row for PropId and stores its Type as PickUpHandleType.
 */
using UnityEngine;

public class PropObject : MonoBehaviour
{

    public int PropId;

    public PickUpHandleType Type;
    void Start()
    {
        SetInfo();
    }

    public void SetInfo()
    {
        CSVProp csvProp = CsvTable<CSVProp>.GetRow(PropId);
        Type =(PickUpHandleType) csvProp.Type;
    }
}
