// Stand-in for UnityEngine's Resources (engine stand-in; see README): the host registers the assets by path.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public sealed class Resources
    {
        private static readonly Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        public static void Register(string path, Object asset)
        {
            s_Assets[path] = asset;
        }

        public static Object Load(string path)
        {
            Object asset;
            return s_Assets.TryGetValue(path, out asset) && asset != null ? asset : null;
        }

        // The scene's components of that type, inactive ones too (the registered assets are not searched).
        public static T[] FindObjectsOfTypeAll<T>() where T : Object
        {
            return EngineHost.LiveObjects().SelectMany(go => go.m_Components).Where(c => !c.m_Destroyed).OfType<T>().ToArray();
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            AsyncOperation op = new AsyncOperation();
            op.m_IsDone = true;
            op.m_Progress = 1f;
            return op;
        }
    }
}
