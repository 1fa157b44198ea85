/*
 * A CsvRow row of billing fields: package name, code, an integer fee, name, description and two
 * further code strings, all with private setters.
 */
using UnityEngine;

public class BillingCode : CsvRow {
    public string PACKAGE_NAME { get; private set; }
    public string CODE { get; private set; }
    public int FEE { get; private set; }
    public string NAME { get; private set; }
    public string DESCRIPTION { get; private set; }
    public string JD_CODE { get; private set; }
    public string IOS_CODE { get; private set; }
}
