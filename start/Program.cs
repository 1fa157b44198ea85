// The host's part of the start: what the boot scene holds, then the engine's frame loop.
public static class Program
{
    public static int Main(string[] args)
    {
        return 0;
    }
}
