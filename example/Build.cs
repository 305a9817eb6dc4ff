using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

// Builds scene objects in code, their fields set as the inspector would; art is a blank placeholder with a name.
public static class Build
{
    public static GameObject Obj(string name, GameObject parent = null, bool active = true, string tag = null)
    {
        GameObject go = new GameObject(name);
        if (parent)
        {
            go.transform.SetParent(parent.transform);
            go.transform.localPosition = new Vector3(0, 0, 0);
        }
        if (tag != null)
        {
            go.tag = tag;
        }
        go.SetActive(active);
        return go;
    }

    public static Sprite Art(string name)
    {
        return new Sprite { name = name };
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Image Img(string name, GameObject parent, string sprite = null, bool active = true)
    {
        Image image = Obj(name, parent, active).AddComponent<Image>();
        image.sprite = sprite == null ? null : Art(sprite);
        return image;
    }

    // a button wired to its handler, with its click sound
    public static Button Btn(string name, GameObject parent, Action onClick)
    {
        Button button = Img(name, parent).gameObject.AddComponent<Button>();
        if (onClick != null)
        {
            button.onClick.AddListener(onClick);
        }
        button.gameObject.AddComponent<ButtonSound>();
        return button;
    }

    public static GameObject Collider(string name, GameObject parent, string tag, bool trigger, float x, float y)
    {
        GameObject go = Obj(name, parent, true, tag);
        go.transform.localPosition = new Vector3(x, y, 0);
        go.AddComponent<Collider2D>().isTrigger = trigger;
        return go;
    }

    // a popup shown and hidden by MainScence (Show / Hide) or by the given handlers
    public static GameObject Popup(string name, GameObject parent, Action<GameObject> show, Action<GameObject> hide)
    {
        GameObject popup = Obj(name, parent, false);
        if (show != null)
        {
            Btn("Show" + name, parent, () => show(popup));
        }
        if (hide != null)
        {
            Btn("Hide" + name, popup, () => hide(popup));
        }
        return popup;
    }

    // the Canvas with ShowTips and its tip template
    public static GameObject Canvas()
    {
        GameObject canvas = Obj("Canvas");
        ShowTips tips = canvas.AddComponent<ShowTips>();
        tips.canvas = canvas.AddComponent<Canvas>();
        tips.curTips = Img("Tips", Prefabs(canvas), "tips").gameObject;
        Label("Text", tips.curTips);
        return canvas;
    }

    // an inactive holder for templates ("prefabs"): the templates under it stay active themselves
    public static GameObject Prefabs(GameObject parent)
    {
        return Obj("Prefabs", parent, false);
    }

    // a private serialized field, as the inspector sets it
    public static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
    }
}
