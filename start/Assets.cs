using System.IO;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Start
{
    /// <summary>
    /// What the game's placeholder bundles and Resources paths hold: blank objects with the
    /// components and children the code looks up on them.
    /// </summary>
    public static partial class Scenes
    {
        private static void registerAssets()
        {
            PlayerLoop.RegisterResource("bundle/CharacterElementDatabase", elementDatabase);
            foreach (string role in new[] { "boy", "girl" })
                PlayerLoop.RegisterResource("bundle/" + role + "_" + CharacterGenerator.baseName, () => roleBase(role));
            foreach (string atlas in new[] { "MapAltas", "MapThumbAltas", "MyPropsCard", "backgroundThumbAtlas", "boyThumbAtlas", "buffAtlas", "girlThumbAtlas", "motionThumbAtlas", "petThumbAtlas", "propThumbAtlas", "soundThumbAtlas", "bg_1" })
            {
                string name = atlas;
                PlayerLoop.RegisterResource("bundle/" + name, () => atlasObject(name));
            }
            registerSounds();
        }

        /// <summary>Every element bundle in the game's data folder, as CharacterElementDatabase lists them.</summary>
        private static Object elementDatabase()
        {
            CharacterElementHolder holder = ScriptableObject.CreateInstance<CharacterElementHolder>();
            foreach (string file in Directory.GetFiles(Path.Combine(PlayerLoop.PersistentDataPath, "assetbundles"), "*_*.assetbundle"))
            {
                string key = Path.GetFileNameWithoutExtension(file);
                int cut = key.IndexOf('_');
                holder.content.Add(new CharacterElement { characterName = key.Substring(0, cut), name = key.Substring(cut + 1), bundleName = Path.GetFileName(file) });
            }
            return holder;
        }

        /// <summary>A role's base model: the bones that props and names hang on.</summary>
        private static Object roleBase(string role)
        {
            GameObject model = new GameObject(role);
            foreach (string bone in new[] { "headpos", Flag.chestpos, Flag.palmpos })
                new GameObject(bone).transform.parent = model.transform;
            return model;
        }

        private static Object atlasObject(string name)
        {
            GameObject go = new GameObject(name);
            go.AddComponent<UIAtlas>().spriteList.Add(new UISpriteData { name = name });
            return go;
        }
    }
}
