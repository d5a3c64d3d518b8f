/*
 * Reflection helpers that build the object graph. f_Obj and f_Add create positioned objects and
 * components, and f_Set writes named fields in name-value pairs, whether public or private and
 * whether declared on the type or on a base class. f_Fill then gives a default to each serialized
 * field that is still empty. Builders therefore set the values that matter with f_Set first and
 * call f_Fill last, because f_Fill keeps any value already present; floats count as empty when
 * they are zero.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The host's editor: makes objects and components and sets their serialized fields, as the scene
/// file would. Art is a blank placeholder, so what f_Fill adds is plain: a child object, a holder
/// component, a named sprite, a linear curve, a time or speed of 1.
/// </summary>
public static class C_ExampleObjects
{
    /// <summary>
    /// DeclaredOnly makes each lookup see a single class level, so f_Field climbs the base types
    /// itself and f_Fill visits each level's fields once.
    /// </summary>
    const BindingFlags FIELDS = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    public static GameObject f_Obj(string name, Transform parent, float x, float y, float z = 0f)
    {
        GameObject obj = new GameObject(name, parent);
        // The position is local, so it is relative to parent.
        obj.transform.localPosition = new Vector3(x, y, z);
        return obj;
    }

    public static T f_Add<T>(string name, Transform parent, float x, float y, float z = 0f) where T : Component, new()
    {
        return f_Obj(name, parent, x, y, z).AddComponent<T>();
    }

    public static BoxCollider2D f_Box(GameObject obj, float w, float h)
    {
        // An existing BoxCollider2D is resized instead of a second one being added.
        BoxCollider2D box = obj.GetComponent<BoxCollider2D>() ?? obj.AddComponent<BoxCollider2D>();
        box.size = new Vector2(w, h);
        return box;
    }

    public static AnimationCurve f_Curve(params float[] timeValue)
    {
        // Arguments come as time,value pairs, and an odd trailing number is ignored:
        // f_Curve(0,0,1,1) gives keys at (0,0) and (1,1), a straight rise from 0 to 1.
        Keyframe[] keys = new Keyframe[timeValue.Length / 2];
        for (int i = 0; i < keys.Length; i++) { keys[i] = new Keyframe(timeValue[2 * i], timeValue[2 * i + 1]); }
        return new AnimationCurve(keys);
    }

    static FieldInfo f_Field(Type type, string field)
    {
        // The search starts at the runtime type and climbs, so fields declared on a base class are
        // found, and a same-named field on a derived class wins. A misspelt name throws
        // ArgumentException while building instead of leaving a field unset.
        for (Type t = type; t != null; t = t.BaseType)
        {
            FieldInfo f = t.GetField(field, FIELDS);
            if (f != null) return f;
        }
        throw new ArgumentException(type.Name + " has no field " + field);
    }

    /// <summary>Sets serialized fields by name, in pairs: name, value, name, value...</summary>
    public static T f_Set<T>(T target, params object[] nameValue)
    {
        for (int i = 0; i < nameValue.Length; i += 2)
        {
            FieldInfo f = f_Field(target.GetType(), (string)nameValue[i]);
            object v = nameValue[i + 1];
            // An array whose runtime type differs from the field's, such as an object[] given for
            // a C_Animal[] field, is copied element by element into a new array of the field's
            // element type, because SetValue does not convert between array types.
            if (v != null && f.FieldType.IsArray && v is Array && v.GetType() != f.FieldType)
            {
                Array src = (Array)v;
                Array typed = Array.CreateInstance(f.FieldType.GetElementType(), src.Length);
                Array.Copy(src, typed, src.Length);
                v = typed;
            }
            f.SetValue(target, v);
        }
        // Returns the target so calls can be nested inside f_Fill or other f_Set calls.
        return target;
    }

    public static object f_Get(object target, string field)
    {
        // Uses the same lookup as f_Set, so it can also read private fields, including ones that
        // f_Fill has just created.
        return f_Field(target.GetType(), field).GetValue(target);
    }

    /// <summary>Fills every serialized field left empty with a plain placeholder under the component's object.</summary>
    public static T f_Fill<T>(T c) where T : Component
    {
        // Stops before MonoBehaviour, so only fields declared along the component's own class
        // chain are filled.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != null; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(FIELDS))
            {
                // Only public fields and fields marked SerializeField are considered.
                if (f.GetCustomAttribute<SerializeField>() == null && !f.IsPublic) continue;
                object v = f.GetValue(c);
                object fill = f_Placeholder(f.FieldType, f.Name, c, v);
                // A null result means the field is left as it is.
                if (fill != null) f.SetValue(c, fill);
            }
        }
        return c;
    }

    static object f_Placeholder(Type type, string name, Component c, object v)
    {
        // A float of 0 becomes 1 and any other float is kept, so filled speeds and times are never
        // zero. Other value types, such as ints and enums, are never changed.
        if (type == typeof(float)) return (float)v == 0f ? (object)1f : null;
        // A UnityEngine.Object counts as set through its own bool conversion, and any other value
        // counts as set when it is non-null; fields that are set are left alone.
        if (v is UnityEngine.Object ? (UnityEngine.Object)v : v != null) return null;
        // New objects are children of the component's object and are named after the field.
        if (type == typeof(Transform)) return f_Obj(name, c.transform, 0, 0).transform;
        if (type == typeof(GameObject)) return f_Obj(name, c.transform, 0, 0);
        // Reuses the object's own collider, or else adds a 0.2 by 0.2 box.
        if (type == typeof(Collider2D)) return c.GetComponent<Collider2D>() ?? f_Box(c.gameObject, 0.2f, 0.2f);
        if (type == typeof(Sprite)) return new Sprite(name);
        if (type == typeof(AnimationCurve)) return f_Curve(0, 0, 1, 1);
        if (type == typeof(AudioSource))
        {
            AudioSource source = f_Obj(name, c.transform, 0, 0).AddComponent<AudioSource>();
            // The clip is looked up in Resources under the owning object's name followed by Sound,
            // so the Fan instrument looks up FanSound.
            source.clip = Resources.Load<AudioClip>(c.name + "Sound");
            return source;
        }
        // This test comes after the AudioSource case so that AudioSource still gets its clip; any
        // other UnityEngine component gets a new child of its own.
        if (typeof(Component).IsAssignableFrom(type) && type.Namespace != null && type.Namespace.StartsWith("UnityEngine"))
        {
            return f_Obj(name, c.transform, 0, 0).AddComponent(type);
        }
        // Arrays get fixed counts — four sprites, three objects, two renderers or one transform —
        // named with _0, _1 and so on.
        if (type == typeof(Sprite[]))
        {
            Sprite[] sprites = new Sprite[4];
            for (int i = 0; i < sprites.Length; i++) sprites[i] = new Sprite(name + "_" + i);
            return sprites;
        }
        if (type == typeof(GameObject[])) return new GameObject[] { f_Obj(name + "_0", c.transform, 0, 0), f_Obj(name + "_1", c.transform, 0, 0), f_Obj(name + "_2", c.transform, 0, 0) };
        if (type == typeof(SpriteRenderer[])) return new SpriteRenderer[] { f_Add<SpriteRenderer>(name + "_0", c.transform, 0, 0), f_Add<SpriteRenderer>(name + "_1", c.transform, 0, 0) };
        if (type == typeof(Transform[])) return new Transform[] { f_Obj(name + "_0", c.transform, 0, 0).transform };
        // Any other type, such as a game component, is left as it is.
        return null;
    }
}
