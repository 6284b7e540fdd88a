// The start's stand-in for the scene and prefab files: fills a script's inspector fields as a scene
// file would hold them (see ../shared/SCENES.md).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using UnityEngine;

/// <summary>
/// Fills a script's serialized fields through reflection, making placeholder objects where a field
/// needs one. The static tables below steer each choice; SceneTable.Register fills them before any
/// scene or prefab is built. Keys are "Type.Field", with ".Field" added for fields of nested data
/// classes.
/// </summary>
public static class Inspector
{
    /// <summary>The length of the art lists that the code indexes, by "Type.Field".</summary>
    public static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>();
    /// <summary>Names of the sprites or clips of a list whose names the code compares.</summary>
    public static readonly Dictionary<string, string[]> Names = new Dictionary<string, string[]>();
    /// <summary>Animator fields whose clips call the owner: the Animator sits on the owner's object.</summary>
    public static readonly HashSet<string> OnOwner = new HashSet<string>();
    /// <summary>Prefab fields: "Type.Field" to the prefab's name in the table.</summary>
    public static readonly Dictionary<string, string> PrefabFields = new Dictionary<string, string>();
    /// <summary>Placeholders with more than the field's type: "Type.Field" to the components.</summary>
    public static readonly Dictionary<string, Type[]> Extra = new Dictionary<string, Type[]>();

    /// <summary>Placeholders that sit in a box of their own, whose parent the code shows and hides.</summary>
    public static readonly HashSet<string> Boxed = new HashSet<string>();

    /// <summary>
    /// Marks the game's own types apart from the engine's. Fields stops walking base classes at the
    /// first type outside this assembly, and only scripts from it are filled.
    /// </summary>
    private static readonly Assembly game = typeof(Title).Assembly;

    /// <summary>Fills the fields of every script on the object and its children that a scene would
    /// hold; finds the scene's scripts with the lookup.</summary>
    public static void Fill(GameObject go, Func<Type, Component> scene)
    {
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>()) FillScript(mb, scene);
        // The children are copied to a list first, because filling a script can add placeholder
        // children under the same transform. Children whose names contain a dot, as Child and
        // SceneTable.Part name them, are skipped; Child fills its own placeholders already.
        foreach (Transform child in go.transform.Cast<Transform>().ToList())
            if (!child.name.Contains(".")) Fill(child.gameObject, scene);
    }

    private static IEnumerable<FieldInfo> Fields(Type type)
    {
        // Walks from the concrete type up its base classes. DeclaredOnly lists each field once, on
        // the class that declares it. A field is kept when it is public or marked SerializeField,
        // is not readonly and is not marked NonSerialized.
        for (Type t = type; t != null && t.Assembly == game; t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if ((f.IsPublic || f.GetCustomAttribute<SerializeField>() != null) && !f.IsInitOnly && !f.Attributes.HasFlag(FieldAttributes.NotSerialized))
                    yield return f;
    }

    public static void FillScript(MonoBehaviour owner, Func<Type, Component> scene)
    {
        foreach (FieldInfo f in Fields(owner.GetType()))
        {
            // The key uses the runtime type's name, so an inherited field is keyed under the
            // subclass, as "EnemyObject.EnemyAnimator".
            string key = owner.GetType().Name + "." + f.Name;
            // The field's current value is passed in, so whatever the script's initializer or an
            // earlier step set is mostly kept. The result is written back even when unchanged.
            object value = Value(owner, f.FieldType, f.GetValue(owner), key, scene, 0);
            f.SetValue(owner, value);
        }
    }

    private static object Value(MonoBehaviour owner, Type type, object current, string key, Func<Type, Component> scene, int depth)
    {
        // Prefab fields are checked before any type test, so such a field is loaded by name
        // instead of getting a placeholder child.
        if (PrefabFields.TryGetValue(key, out string prefab)) return current ?? Resources.Load(prefab);
        // Delegates, primitives, enums and strings keep the value the code gave them.
        if (typeof(Delegate).IsAssignableFrom(type) || type.IsPrimitive || type.IsEnum || type == typeof(string)) return current;
        if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            return Collection(owner, type, (IList)current, key, scene, depth);
        // A Unity object already in the field is kept; the second test uses UnityEngine.Object's
        // own equality.
        if (current is UnityEngine.Object o && o != null) return current;
        if (type == typeof(GameObject)) return Child(owner, key, Extra.TryGetValue(key, out Type[] more) ? more : new Type[0], scene);
        // A blank asset named after its key, so code that compares sprite or clip names sees
        // "Type.Field" or the name from the Names table.
        if (type == typeof(Sprite) || type == typeof(AudioClip))
            return Activator.CreateInstance(type) is UnityEngine.Object asset ? Named(asset, key) : null;
        if (typeof(Component).IsAssignableFrom(type))
        {
            // A game script with no Extra entry is looked up on the owner's own object first, then
            // among the scene's placed scripts. The result is null when neither has one.
            if (type.Assembly == game && !Extra.ContainsKey(key))
                return owner.GetComponent(type) ?? scene(type);
            if (type == typeof(Transform) || type == typeof(RectTransform)) return Child(owner, key, new Type[0], scene).transform;
            // Listed animators go on the owner's object, so clip events reach the owner's methods.
            if (OnOwner.Contains(key)) return owner.GetComponent(type) ?? owner.gameObject.AddComponent(type);
            var types = new List<Type> { type };
            if (Extra.TryGetValue(key, out Type[] extra)) types.AddRange(extra);
            return Child(owner, key, types.ToArray(), scene).GetComponent(type);
        }
        // Nested data classes are filled only down to depth 2. A data class inside a list held by
        // another data class is left as it is.
        if (type.IsClass && type.Assembly == game && type.GetCustomAttribute<SerializableAttribute>() != null && depth < 2)
        {
            // Unity's serializer makes a class with no parameterless constructor without running one.
            object data = current ?? (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(type, true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(type));
            // Only public fields holding Unity objects, arrays or generic types are filled. For
            // example, "ResourcesManager.FoodSprite[3]" plus ".FoodList" gives a key that
            // Unindexed turns into "ResourcesManager.FoodSprite.FoodList", length 3.
            foreach (FieldInfo f in data.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
                if (!f.IsInitOnly && (typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType) || f.FieldType.IsArray || f.FieldType.IsGenericType))
                    f.SetValue(data, Value(owner, f.FieldType, f.GetValue(data), key + "." + f.Name, scene, depth + 1));
            return data;
        }
        return current;
    }

    private static IList Collection(MonoBehaviour owner, Type type, IList current, string key, Func<Type, Component> scene, int depth)
    {
        Type element = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
        Names.TryGetValue(key, out string[] names);
        // The size comes from the Names entry if there is one, otherwise from Lengths under the
        // key with its indexes removed, otherwise 0.
        int length = names?.Length ?? (Lengths.TryGetValue(Unindexed(key), out int n) ? n : 0);
        // A collection is rebuilt only when it is null, or empty while a size is known. A
        // non-empty list from the code keeps its own size.
        if (current == null || (current.Count == 0 && length > 0))
        {
            if (type.IsArray) current = Array.CreateInstance(element, length);
            else
            {
                current = (IList)Activator.CreateInstance(type);
                for (int i = 0; i < length; i++) current.Add(element.IsValueType ? Activator.CreateInstance(element) : null);
            }
        }
        // Only these element types get filled: sprites, clips, objects, engine components or game
        // components with an Extra entry, and serializable game classes. Any other element is
        // returned untouched.
        bool fillable = element == typeof(Sprite) || element == typeof(AudioClip) || element == typeof(GameObject)
            || (typeof(Component).IsAssignableFrom(element) && (element.Assembly != game || Extra.ContainsKey(key)))
            || (element.IsClass && element.Assembly == game && element.GetCustomAttribute<SerializableAttribute>() != null);
        if (!fillable) return current;
        for (int i = 0; i < current.Count; i++)
        {
            // With a Names list, each item is keyed by its own name. Otherwise it is keyed
            // "Key[i]", as "SceneTable.Lengths" keys expect after Unindexed.
            string itemKey = names != null ? names[i] : key + "[" + i + "]";
            object item = current[i];
            // An empty entry of this element type gets a clip named from the list, so lookups by
            // clip name can match it.
            if (names != null && item == null && element == typeof(GaltatoAudioClip))
                item = new GaltatoAudioClip { AudioFile = new AudioClip { name = names[i] } };
            current[i] = Item(owner, element, item, itemKey, key, scene, depth);
        }
        return current;
    }

    private static object Item(MonoBehaviour owner, Type element, object item, string itemKey, string key, Func<Type, Component> scene, int depth)
    {
        if (typeof(Component).IsAssignableFrom(element) || element == typeof(GameObject))
        {
            if (item is UnityEngine.Object o && o != null) return item;
            var types = new List<Type>();
            if (element != typeof(GameObject)) types.Add(element);
            // Extra is read under the list's key, not the item's, and Distinct keeps a type listed
            // twice from being added twice.
            if (Extra.TryGetValue(key, out Type[] extra)) types.AddRange(extra);
            GameObject child = Child(owner, itemKey, types.Distinct().ToArray(), scene);
            return element == typeof(GameObject) ? (object)child : child.GetComponent(element);
        }
        return Value(owner, element, item, itemKey, scene, depth + 1);
    }

    private static UnityEngine.Object Named(UnityEngine.Object asset, string key)
    {
        asset.name = key;
        return asset;
    }

    /// <summary>"Type.Field[i]" read as "Type.Field", the key of the tables.</summary>
    private static string Unindexed(string key) { return Regex.Replace(key, @"\[\d+\]", ""); }

    /// <summary>A blank placeholder object under the owner, named "Owner.Field"; the game's scripts on
    /// it are filled in turn.</summary>
    private static GameObject Child(MonoBehaviour owner, string key, Type[] components, Func<Type, Component> scene)
    {
        // The object is named by its key, so Show and Fill can tell placeholders from parts by the
        // dot in the name.
        var go = new GameObject(key);
        Transform parent = owner.transform;
        // A boxed key gets an extra "Key.Box" object between owner and placeholder, so that hiding
        // the placeholder's parent hides the box rather than the owner. Unindexed lets every item
        // of a boxed list match its entry.
        if (Boxed.Contains(Unindexed(key)))
        {
            parent = new GameObject(key + ".Box").transform;
            parent.SetParent(owner.transform, false);
        }
        go.transform.SetParent(parent, false);
        foreach (Type t in components) go.AddComponent(t);
        // Only game scripts on the new object are filled; engine components such as Image stay
        // blank.
        foreach (MonoBehaviour mb in go.GetComponents<MonoBehaviour>().Where(m => m.GetType().Assembly == game)) FillScript(mb, scene);
        return go;
    }
}
