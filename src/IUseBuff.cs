/// <summary>
/// A contract with a single parameterless Use method that returns nothing.
/// </summary>
public interface IUseBuff
{
    void Use();
}
