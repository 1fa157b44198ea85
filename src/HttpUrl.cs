/// <summary>
/// Maps the two request kinds to static URL strings that start empty and are assigned elsewhere;
/// any other enum value yields null.
/// </summary>
public class HttpUrl
{
    public enum RequestType
    {
        login,
        regist
    }

    public static string login = string.Empty;
    public static string regist = string.Empty;

    public static string GetUrlWihtType(RequestType type)
    {
        switch (type) {

            case RequestType.login:
                return login;
            case RequestType.regist:
                return regist;
            default:
                return null;
        }
    }

}
