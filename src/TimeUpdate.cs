/// <summary>
/// A callback that passes a single bool named pReset.
/// </summary>
public delegate void TimeUpdate(bool pReset);
