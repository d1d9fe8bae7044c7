/*
 * Builds scene objects in code. Obj creates a named GameObject with the given components under a
 * parent, and the other object builders go through it, so each object they make starts parented
 * with its local values kept. Label, Img and Btn add a RectTransform ahead of their UI component.
 * Panel pairs a hidden panel with an opening button beside it and a closing button inside it. Box
 * adds a Collider with a center and a size.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What the editor's hierarchy holds, made in code: objects under a parent, UI labels and buttons,
/// and box colliders.
/// </summary>
public static class Make
{
    public static GameObject Obj(string name, Transform parent, params Type[] types)
    {
        GameObject go = new GameObject(name, types);
        // With worldPositionStays false, the object keeps its own local position, rotation and
        // scale, and a null parent leaves it at the scene root.
        go.transform.SetParent(parent, false);
        return go;
    }

    public static GameObject Obj(string name, Transform parent, Vector3 position, params Type[] types)
    {
        GameObject go = Obj(name, parent, types);
        // This is set after parenting, so it is the world position whatever the parent's
        // transform.
        go.transform.position = position;
        return go;
    }

    public static GameObject Hidden(string name, Transform parent, params Type[] types)
    {
        GameObject go = Obj(name, parent, types);
        go.SetActive(false);
        return go;
    }

    public static Text Label(string name, Transform parent, string text = "")
    {
        Text t = Obj(name, parent, typeof(RectTransform), typeof(Text)).GetComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Img(string name, Transform parent) =>
        Obj(name, parent, typeof(RectTransform), typeof(Image)).GetComponent<Image>();

    public static Button Btn(string name, Transform parent, Action click = null)
    {
        Button b = Obj(name, parent, typeof(RectTransform), typeof(Image), typeof(Button)).GetComponent<Button>();
        // A null click leaves onClick empty, so the caller can add listeners later.
        if (click != null) b.onClick.AddListener(click);
        return b;
    }

    // A button that shows one panel, and the panel's button that hides it again.
    public static GameObject Panel(string name, Transform parent, string open, string back)
    {
        GameObject panel = Hidden(name, parent, typeof(RectTransform));
        Btn(open, parent, () => panel.SetActive(true));
        Btn(back, panel.transform, () => panel.SetActive(false));
        return panel;
    }

    public static Collider Box(GameObject go, Vector3 center, Vector3 size)
    {
        Collider c = go.AddComponent<Collider>();
        c.center = center;
        c.size = size;
        return c;
    }
}
