// Stand-in for Unity's UnityEngine.Resources: the prefabs that the host registered by path.
namespace UnityEngine
{
    public static class Resources
    {
        public static Object Load(string path)
        {
            return Engine.Prefabs.TryGetValue(path, out var prefab) ? prefab : null;
        }
    }
}
