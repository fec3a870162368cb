// Stand-in for the Unity engine's Resources: the assets that the start registered under a path. A
// registered GameObject is a prefab template that gets no messages until it is instantiated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        private static Dictionary<string, Object> s_Assets = new Dictionary<string, Object>();

        /// <summary>Registers an asset; called by the player at the start.</summary>
        public static void Register(string path, Object asset)
        {
            if (asset is GameObject go) Engine.MakeTemplate(go);
            s_Assets[path] = asset;
        }

        public static Object Load(string path)
        {
            return s_Assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        public static Object Load(string path, Type type)
        {
            Object asset = Load(path);
            return type.IsInstanceOfType(asset) ? asset : null;
        }
    }
}
