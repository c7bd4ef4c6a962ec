/*
 * Builds scene objects from code: named GameObjects, components, UI Text and Image pieces, simple
 * animations and physics parts, and 1×1 sprites. Obj is the base that every other creator calls,
 * so every object is named, parented and given its active flag in the same way. The Add-based
 * helpers return the component rather than the object, so callers reach the object through
 * .gameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Small helpers for the scene and prefab builders: named objects, components, UI pieces and
/// blank placeholder art.
/// </summary>
public static class Build
{
    /// <summary>
    /// Parents with worldPositionStays false, so the child keeps its local transform values instead
    /// of the parent's offset. The active flag is set after parenting. An inactive object hides its
    /// whole subtree.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        GameObject go = new GameObject(name);
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        go.SetActive(active);
        return go;
    }

    /// <summary>
    /// Position is set after parenting, so it is relative to the parent, or a world position when
    /// parent is null. This overload always builds an active object.
    /// </summary>
    public static GameObject Obj(string name, GameObject parent, Vector3 localPosition)
    {
        GameObject go = Obj(name, parent);
        go.transform.localPosition = localPosition;
        return go;
    }

    public static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    public static Text Text(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = Add<Text>(name, parent, active);
        label.text = text;
        return label;
    }

    /// <summary>
    /// Each image gets its own new sprite and texture. No two images share art.
    /// </summary>
    public static Image Image(string name, GameObject parent, bool active = true)
    {
        Image image = Add<Image>(name, parent, active);
        image.sprite = Sprite();
        return image;
    }

    /// <summary>An object with the given number of children, named prefix0, prefix1, ...</summary>
    public static GameObject Group(string name, GameObject parent, int childCount, string childPrefix, bool childrenActive = true)
    {
        // Children are named prefix plus index from 0. For example, count 10 with prefix "Heart"
        // gives Heart0 to Heart9. A count of zero or less gives an empty group.
        GameObject group = Obj(name, parent);
        for (int i = 0; i < childCount; i++)
            Obj(childPrefix + i, group, childrenActive);
        return group;
    }

    public static List<GameObject> Children(GameObject parent)
    {
        // A snapshot in transform order. Children added or removed later do not change the
        // returned list.
        List<GameObject> list = new List<GameObject>();
        for (int i = 0; i < parent.transform.childCount; i++)
            list.Add(parent.transform.GetChild(i).gameObject);
        return list;
    }

    /// <summary>An Animation with one clip of 1 s per name (the first is the default clip).</summary>
    public static Animation Anim(GameObject go, params string[] clipNames)
    {
        Animation animation = go.AddComponent<Animation>();
        foreach (string clipName in clipNames)
            animation.AddClip(new AnimationClip(clipName, 1f), clipName);
        return animation;
    }

    public static Rigidbody Body(GameObject go, bool kinematic = false)
    {
        Rigidbody body = go.AddComponent<Rigidbody>();
        body.isKinematic = kinematic;
        return body;
    }

    public static BoxCollider Box(GameObject go, Vector3 size)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    /// <summary>Blank placeholder art.</summary>
    public static Sprite Sprite()
    {
        // The rect covers the texture's single pixel, and the pivot sits at its centre (0.5, 0.5).
        return UnityEngine.Sprite.Create(Texture(), new Rect(0, 0, 1, 1), new Vector2(0.5f, 0.5f));
    }

    public static Texture2D Texture()
    {
        return new Texture2D(1, 1);
    }

    public static List<Sprite> Sprites(int count)
    {
        // Each entry comes from a separate Sprite() call, so each has its own texture. A count of
        // 0 gives an empty list.
        List<Sprite> list = new List<Sprite>();
        for (int i = 0; i < count; i++)
            list.Add(Sprite());
        return list;
    }
}
