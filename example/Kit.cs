/*
 * Creates and configures plain GameObjects for the scene builders, and each helper returns what it
 * made so calls chain. New sets tag, parent and active state in that order; the rest add one
 * component each on top of it. Since SetParent appends, children keep creation order.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// What the host's scene builders make objects with: plain objects with no art.
/// </summary>
static class Kit
{
    public static GameObject New(string name, GameObject parent = null, bool active = true, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
            go.transform.SetParent(parent.transform, false);
        // Set after parenting; an object made active under an inactive parent still stays hidden.
        go.SetActive(active);
        return go;
    }

    public static GameObject At(this GameObject go, float x, float y, float z)
    {
        go.transform.localPosition = new Vector3(x, y, z);
        return go;
    }

    public static GameObject Button(string name, GameObject parent, UnityAction onClick, bool active = true)
    {
        GameObject go = New(name, parent, active);
        go.AddComponent<Button>().onClick.AddListener(onClick);
        return go;
    }

    public static Text Label(string name, GameObject parent, string text = "", bool active = true)
    {
        Text label = New(name, parent, active).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static GameObject Picture(string name, GameObject parent, bool active = true)
    {
        GameObject go = New(name, parent, active);
        go.AddComponent<Image>();
        return go;
    }

    public static AudioSource Audio(GameObject go, string clip, bool playOnAwake = false)
    {
        AudioSource source = go.AddComponent<AudioSource>();
        // A null name leaves the source without a clip.
        source.clip = clip == null ? null : new AudioClip(clip);
        source.playOnAwake = playOnAwake;
        // Loop follows playOnAwake, so a caller wanting a looping track that doesn't start on its
        // own sets loop afterwards.
        source.loop = playOnAwake;
        return source;
    }

    public static BoxCollider Box(GameObject go, float size, bool trigger = false)
    {
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = Vector3.one * size;
        box.isTrigger = trigger;
        return box;
    }
}
