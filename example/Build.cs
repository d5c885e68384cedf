using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Example
{
    /// <summary>
    /// What a scene file and the asset folders would hold: objects at paths with their components and
    /// serialized fields, and the game's assets registered with Resources. Art is blank: named sprites and clips.
    /// </summary>
    static class Build
    {
        /// <summary>The objects whose being shown or hidden `screen` reports.</summary>
        public static readonly List<GameObject> Panels = new List<GameObject>();

        /// <summary>Gets or makes the object at a path of names, from a root or under the given object.</summary>
        public static GameObject Obj(string path, GameObject under = null)
        {
            GameObject g = under;
            foreach (var name in path.Split('/'))
            {
                var next = Program.Children(g).FirstOrDefault(x => x.name == name);
                if (next == null)
                {
                    next = new GameObject(name);
                    if (g != null) next.transform.SetParent(g.transform, false);
                }
                g = next;
            }
            return g;
        }

        /// <summary>Gets or adds a component at the path and sets its fields: name, value, name, value...</summary>
        public static T C<T>(string path, params object[] fields) where T : Component => C<T>(Obj(path), fields);

        public static T C<T>(GameObject g, params object[] fields) where T : Component
        {
            T c = g.GetComponent<T>() ?? g.AddComponent<T>();
            for (int i = 0; i < fields.Length; i += 2) Engine.Set(c, (string)fields[i], fields[i + 1]);
            return c;
        }

        /// <summary>A button at the path whose onClick calls the method, as wired in the inspector.</summary>
        public static Button Click(string path, Object target, string method, params object[] args)
        {
            var button = C<Button>(path);
            Engine.Wire(button.onClick, target, method, args);
            return button;
        }

        public static GameObject Panel(string path)
        {
            var g = Obj(path);
            Panels.Add(g);
            return g;
        }

        public static GameObject At(this GameObject g, float x, float y, float z)
        {
            g.transform.localPosition = new Vector3(x, y, z);
            return g;
        }

        public static Vector3 V(float x, float y, float z) => new Vector3(x, y, z);
        public static Sprite Sprite(string name) => new Sprite { name = name };
        public static AudioClip Clip(string name) => new AudioClip { name = name };

        /// <summary>An animator whose clips show or hide panels: a clip's first key applies as its trigger is set.</summary>
        public class PanelAnimator : Animator
        {
            public (string trigger, GameObject panel, bool show)[] clips = { };

            public override void SetTrigger(string name)
            {
                base.SetTrigger(name);
                foreach (var clip in clips.Where(c => c.trigger == name)) clip.panel.SetActive(clip.show);
            }
        }

        public static void Assets()
        {
            Food("Apple", true, 1.2f, new Color(0.9f, 0.1f, 0.1f), new Color(1, 0.9f, 0.6f));
            Food("Meat", true, 1.6f, new Color(0.7f, 0.2f, 0.2f), new Color(1, 0.7f, 0.7f));
            Food("Cheese", false, 1.4f, new Color(1, 0.8f, 0.2f), new Color(1, 1, 0.6f));
            Knife("Knives/Knife 1", true);
            Knife("Knives/Knife 2", false);
            Knife("Knives/Knife 3", false);
            Knife("Special/Cleaver", false);
            Knife("Special/Katana", false);
            var tip = new GameObject("TIP");
            C<Text>(Obj("Text", tip));
            Engine.AddAsset("TIP", tip);
        }

        static void Skin(Skin skin, string path, bool unlocked, GameObject prefab)
        {
            skin.name = prefab.name;
            Engine.Set(skin, "icon", Sprite(prefab.name));
            Engine.Set(skin, "isPreunlocked", unlocked);
            Engine.Set(skin, "skinPrefab", Engine.Prefab(prefab));
            Engine.AddAsset(path, skin);
        }

        // A food: Sliceable on the root and three pieces tagged Slice, each with a kinematic Rigidbody and a box.
        static void Food(string name, bool unlocked, float distance, Color a, Color b)
        {
            var data = new SliceableData { colorA = a, colorB = b, distance = distance };
            var prefab = new GameObject(name);
            C<Sliceable>(prefab, "data", data);
            for (int i = 0; i < 3; i++)
            {
                var piece = Obj("Piece" + i, prefab).At(0, 0.5f, (i - 1) * 0.25f);
                piece.tag = "Slice";
                C<Rigidbody>(piece, "isKinematic", true);
                C<BoxCollider>(piece, "size", V(0.5f, 0.5f, 0.2f));
            }
            Skin(data, "Food/" + name, unlocked, prefab);
        }

        // A knife: Knife on the root, its whole blade shown and the broken one kept hidden as a template.
        static void Knife(string path, bool unlocked)
        {
            var prefab = new GameObject(path.Split('/')[1]);
            var broken = Obj("Broken", prefab);
            broken.SetActive(false);
            C<Knife>(prefab, "whole", Obj("Whole", prefab), "broken", broken);
            Skin(new KnifeSkin(), path, unlocked, prefab);
        }
    }
}
