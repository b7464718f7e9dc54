/*
 * Creates GameObjects and UI elements for the scene builders and hands each one back, so the
 * caller can keep wiring it. Obj places a plain object and Ui makes an object with a
 * RectTransform. Text, Button, Slider and Image each add one UI component on top of Ui, while Add
 * and Hover attach components to an object that already exists.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// Small helpers that the scene builders share: objects, UI elements wired as the Unity scene
// wires them, and blank placeholders for art and sound.
static class Build
{
    public static GameObject Obj(string name, Transform parent = null, string tag = null, float x = 0, float y = 0)
    {
        GameObject g = new GameObject(name);
        if (tag != null)
        {
            g.tag = tag;
        }
        // The position is set before parenting, and SetParent with worldPositionStays false keeps
        // local values, so x and y end up as an offset from the parent, for example 0.3 to its
        // right.
        g.transform.localPosition = new Vector3(x, y);
        if (parent != null)
        {
            g.transform.SetParent(parent, false);
        }
        return g;
    }

    public static T Add<T>(GameObject g, Action<T> set = null) where T : Component
    {
        T c = g.AddComponent<T>();
        set?.Invoke(c);
        return c;
    }

    public static GameObject Ui(string name, Transform parent, bool active = true)
    {
        GameObject g = new GameObject(name, typeof(RectTransform));
        if (parent != null)
        {
            g.transform.SetParent(parent, false);
        }
        g.SetActive(active);
        return g;
    }

    public static TextMeshProUGUI Text(string name, Transform parent, string text = "")
    {
        TextMeshProUGUI t = Ui(name, parent).AddComponent<TextMeshProUGUI>();
        t.text = text;
        return t;
    }

    public static Button Button(string name, Transform parent, UnityEngine.Object target, string method, object argument = null)
    {
        Button b = Ui(name, parent).AddComponent<Button>();
        // With a null target the button gets no listener at all, and Level relies on this for the
        // upgrade slot buttons.
        if (target != null)
        {
            b.onClick.AddPersistentListener(target, method, argument);
        }
        return b;
    }

    public static Slider Slider(string name, Transform parent, UnityEngine.Object target, string method)
    {
        Slider s = Ui(name, parent).AddComponent<Slider>();
        if (target != null)
        {
            s.onValueChanged.AddPersistentListener(target, method);
        }
        return s;
    }

    public static Image Image(string name, Transform parent, Sprite sprite = null)
    {
        Image i = Ui(name, parent).AddComponent<Image>();
        i.sprite = sprite;
        return i;
    }

    public static EventTrigger Hover(GameObject g, UnityEngine.Object target, string enter, string exit)
    {
        EventTrigger e = g.AddComponent<EventTrigger>();
        e.pointerEnter.AddPersistentListener(target, enter);
        e.pointerExit.AddPersistentListener(target, exit);
        return e;
    }

    public static Sprite Sprite(string name) => new Sprite(name);
}
