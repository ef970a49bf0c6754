// Stand-in for Unity's UnityEngine.Application: an address to open is printed.
namespace UnityEngine
{
    public static class Application
    {
        public static void OpenURL(string url)
        {
            System.Console.WriteLine("Open " + url);
        }
    }
}
