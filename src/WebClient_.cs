using System.Net;

/// <summary>
/// The HTTP client of U3dWebClient: a System.Net.WebClient, which it uses for headers, the async
/// GET/POST and their completion events.
/// </summary>
public class WebClient_ : WebClient
{
}
