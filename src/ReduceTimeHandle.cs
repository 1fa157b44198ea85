/// <summary>
/// A callback given the amount of time reduced, as a float.
/// </summary>
public delegate void ReduceTimeHandle(float pReduceTime);
