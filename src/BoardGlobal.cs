/// <summary>
/// Shared paging settings: rows per board page and a friend minimum.
/// </summary>
public static class BoardGlobal
{
    public static int OnePage = 10;
    public static int MinFriends = 10;
}
