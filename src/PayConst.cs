/// <summary>
/// Holds a single string constant, EventTest, that names a test event.
/// </summary>
public class PayConst
{
    public const string EventTest = "EventTest";
   
    
}
