/// <summary>
/// A callback that is handed the last road length as a float.
/// </summary>
public delegate void FinishOneLoadHandle(float pLastRoadLenght);
