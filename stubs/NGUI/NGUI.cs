// Stand-in for the NGUI widget kit: widgets keep their values, anchors are plain data, and
// nothing is drawn. TweenAlpha fades in real time and then calls its onFinished delegates.
using System.Collections.Generic;
using UnityEngine;

public class UIRect : MonoBehaviour
{
	public class AnchorPoint
	{
		public Transform target;
		public float relative;
		public int absolute;
	}

	public AnchorPoint leftAnchor = new AnchorPoint();
	public AnchorPoint rightAnchor = new AnchorPoint();
	public AnchorPoint bottomAnchor = new AnchorPoint();
	public AnchorPoint topAnchor = new AnchorPoint();

	public void SetAnchor(GameObject go) { SetAnchor(go ? go.transform : null); }

	public void SetAnchor(Transform t)
	{
		leftAnchor.target = rightAnchor.target = bottomAnchor.target = topAnchor.target = t;
	}

	/// <summary>
	/// An empty body here, whereas NGUI recomputes the widget's rectangle from its anchors.
	/// </summary>
	public void ResetAndUpdateAnchors() { }

	internal override void OnCloned()
	{
		leftAnchor = new AnchorPoint { target = leftAnchor.target };
		rightAnchor = new AnchorPoint { target = rightAnchor.target };
		bottomAnchor = new AnchorPoint { target = bottomAnchor.target };
		topAnchor = new AnchorPoint { target = topAnchor.target };
	}
}

public class UIWidget : UIRect
{
	public Color color = Color.white;
	public int depth;

	public float alpha { get { return color.a; } set { color.a = value; } }

	/// <summary>
	/// An empty body here, whereas NGUI resizes the widget to its sprite's native pixel size.
	/// </summary>
	public void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	public string text = string.Empty;
}

public class UI2DSprite : UIWidget
{
	public Sprite sprite2D;
}

public class UIInput : MonoBehaviour
{
	public UILabel label;

	// Setting the value sets the text of its label, by default the UILabel on the same object.
	public string value
	{
		get { return (label ?? GetComponent<UILabel>()).text; }
		set { (label ?? GetComponent<UILabel>()).text = value; }
	}
}

public class UIScrollView : MonoBehaviour
{
	/// <summary>
	/// An empty body here, whereas NGUI moves the scroll view back to its start position.
	/// </summary>
	public void ResetPosition() { }
}

public static class NGUITools
{
	public static T AddWidget<T>(GameObject go) where T : UIWidget, new()
	{
		var child = new GameObject(typeof(T).Name);
		child.layer = go.layer;
		child.transform.SetParent(go.transform);
		child.transform.localPosition = Vector3.zero;
		return child.AddComponent<T>();
	}
}

public class EventDelegate
{
	public delegate void Callback();

	readonly Callback callback;

	public EventDelegate(Callback call) { callback = call; }

	public static void Set(List<EventDelegate> list, Callback callback)
	{
		list.Clear();
		list.Add(new EventDelegate(callback));
	}

	internal void Execute() { callback(); }
}

// Runs its onPress delegates when its widget is pressed.
public class UIEventTrigger : MonoBehaviour
{
	public List<EventDelegate> onPress = new List<EventDelegate>();

	void OnPress(bool pressed)
	{
		if (!pressed) return;
		foreach (EventDelegate d in onPress.ToArray()) d.Execute();
	}
}

public class TweenAlpha : MonoBehaviour
{
	public float from = 1f;
	public float to = 1f;
	public float duration = 1f;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	float elapsed;

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha tween = go.GetComponent<TweenAlpha>() ?? go.AddComponent<TweenAlpha>();
		UIWidget widget = go.GetComponent<UIWidget>();
		tween.from = widget != null ? widget.alpha : 1f;
		tween.to = alpha;
		tween.duration = duration;
		tween.elapsed = 0f;
		tween.enabled = true;
		return tween;
	}

	void Update()
	{
		elapsed += Time.unscaledDeltaTime;
		float f = elapsed >= duration ? 1f : elapsed / duration;
		UIWidget widget = GetComponent<UIWidget>();
		if (widget != null) widget.alpha = from + (to - from) * f;
		if (f < 1f) return;
		enabled = false;
		foreach (EventDelegate d in onFinished.ToArray()) d.Execute();
	}
}
