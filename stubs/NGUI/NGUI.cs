// Stand-in for the NGUI UI library: tweens that move their value over their duration and then run onFinished, event delegates, the popup list, localization and NGUITools.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    float factor;
    int direction = 1;

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    void Play(int forward)
    {
        direction = forward;
        enabled = true;
    }

    void Update()
    {
        factor = Mathf.Clamp01(factor + direction * Time.unscaledDeltaTime / duration);
        Apply(factor);
        if (factor == (direction > 0 ? 1 : 0))
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }

    protected abstract void Apply(float value);
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float value) { transform.localPosition = Vector3.Lerp(from, to, value); }
}

public class TweenScale : UITweener
{
    public Vector3 from = new Vector3(1, 1, 1), to = new Vector3(1, 1, 1);
    protected override void Apply(float value) { transform.localScale = Vector3.Lerp(from, to, value); }
}

public class TweenRotation : UITweener
{
    public Vector3 from, to;
    protected override void Apply(float value) { transform.localRotation = Quaternion.Euler(Vector3.Lerp(from, to, value)); }
}

public class TweenVolume : UITweener
{
    public float from, to = 1;
    protected override void Apply(float value) { GetComponent<AudioSource>().volume = Mathf.Lerp(from, to, value); }
}

public class EventDelegate
{
    public delegate void Callback();
    readonly MonoBehaviour target;
    readonly string methodName;
    readonly Callback callback;

    public EventDelegate(MonoBehaviour target, string methodName)
    {
        this.target = target;
        this.methodName = methodName;
    }

    public EventDelegate(Callback callback) { this.callback = callback; }

    public static void Add(List<EventDelegate> list, Callback callback) { list.Add(new EventDelegate(callback)); }

    public static void Execute(List<EventDelegate> list)
    {
        foreach (EventDelegate d in list.ToArray())
        {
            if (d.callback != null) d.callback();
            else if (d.target) d.target.Call(d.methodName);
        }
    }
}

public class UIPopupList : MonoBehaviour
{
    public static UIPopupList current;
    public List<string> items = new List<string>();
    public List<EventDelegate> onChange = new List<EventDelegate>();
    string selected;

    public string value
    {
        get { return selected; }
        set
        {
            if (value == selected) return;
            selected = value;
            current = this;
            EventDelegate.Execute(onChange);
        }
    }
}

public static class Localization
{
    public static string[] knownLanguages;
    /// <summary>
    /// A plain field in this stub, so setting it loads nothing, unlike NGUI, whose
    /// Localization.language setter loads and selects that language's strings.
    /// </summary>
    public static string language;
}

public static class NGUITools
{
    public static void SetActive(GameObject go, bool state) { go.SetActive(state); }
}
