// Stand-in for the 2D toolkit's UI (tk2d): items pressed through their box colliders by the UI manager,
// and the scrollable area of the level lists.
using System;
using System.Linq;
using UnityEngine;

public class tk2dUIItem : MonoBehaviour
{
	public event Action OnDown, OnUp, OnClick;
	public event Action<tk2dUIItem> OnClickUIItem;

	internal void Down() => OnDown?.Invoke();
	internal void Up() => OnUp?.Invoke();

	internal void Click()
	{
		OnClick?.Invoke();
		OnClickUIItem?.Invoke(this);
	}
}

/// <summary>
/// On a touch that begins, the front-most (lowest world z) enabled collider on an active object under
/// the point is pressed; one with no item swallows the touch.
/// </summary>
public class tk2dUIManager : MonoBehaviour
{
	tk2dUIItem pressed;

	public static BoxCollider FrontMost(Vector2 screenPoint)
	{
		Vector2 world = Camera.main.ScreenToWorldPoint(screenPoint);
		return Engine.Objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<BoxCollider>())
			.Where(c => c != null && c.enabled && c.Contains(world))
			.OrderBy(c => c.transform.TransformPoint(c.center).z).FirstOrDefault();
	}

	void Update()
	{
		if (Input.touchCount == 0)
			return;
		Touch t = Input.GetTouch(0);
		if (t.phase == TouchPhase.Began)
		{
			pressed = FrontMost(t.position)?.GetComponent<tk2dUIItem>();
			pressed?.Down();
		}
		else if (t.phase == TouchPhase.Ended && pressed != null)
		{
			tk2dUIItem item = pressed;
			pressed = null;
			item.Up();
			if (FrontMost(t.position)?.GetComponent<tk2dUIItem>() == item)
				item.Click();
		}
	}
}

/// <summary>Moves its content up by Value times the part of it that does not fit.</summary>
public class tk2dUIScrollableArea : MonoBehaviour
{
	public Transform contentContainer;
	public float VisibleAreaLength = 10f;
	public float ContentLength = 10f;
	float value;

	public float Value
	{
		get => value;
		set
		{
			this.value = Mathf.Clamp01(value);
			if (contentContainer != null)
				contentContainer.localPosition = new Vector3(0, this.value * Math.Max(0, ContentLength - VisibleAreaLength), contentContainer.localPosition.z);
		}
	}

	public void SetScrollPercentWithoutEvent(float percent) => Value = percent;
}
