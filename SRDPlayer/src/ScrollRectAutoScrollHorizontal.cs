/*
 * Keeps a horizontal ScrollRect scrolled to whichever Selectable in its content is currently
 * selected in the EventSystem. Each frame, the selected item's position in the cached list becomes
 * a normalized x target, and the view eases toward it unless mouseOver is set. Init re-caches the
 * Selectables after the content changes. OnSelectableChanged fires only when the selection moves
 * to a different cached Selectable.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;


[RequireComponent(typeof(ScrollRect))]
public class ScrollRectAutoScrollHorizontal : MonoBehaviour, IPointerEnterHandler, IEventSystemHandler, IPointerExitHandler
{
	public float scrollSpeed = 10f;

	private List<Selectable> m_Selectables = new List<Selectable>();

	private Vector2 m_NextScrollPosition = Vector2.left;

	private float mScrollSensitivity = 100f;

	public Action<Selectable> OnSelectableChanged;

	private bool mouseOver;

	private ScrollRect m_ScrollRect;

	private Selectable activeSelectable;

	public void Init()
	{
		if (m_ScrollRect)
		{
			m_ScrollRect.content.GetComponentsInChildren(m_Selectables);
		}
	}

	private void Awake()
	{
		m_ScrollRect = GetComponent<ScrollRect>();
		m_ScrollRect.scrollSensitivity = mScrollSensitivity;
	}
	private void Start()
	{
		if (m_ScrollRect)
		{
			m_ScrollRect.content.GetComponentsInChildren(m_Selectables);
		}

		ScrollToSelected(true);
	}

	private void Update()
	{
		if (Input.GetKeyDown(KeyCode.J))
		{
			Init();
		}
		InputScroll();
		if (!mouseOver)
		{
			// The easing moves by scrollSpeed * deltaTime of the remaining distance; at 10 and 60
			// fps that is about 0.17 per frame.
			m_ScrollRect.normalizedPosition = Vector2.Lerp(m_ScrollRect.normalizedPosition, m_NextScrollPosition, scrollSpeed * Time.deltaTime);
		}
		else
		{
			// While the pointer is over the view, the target follows the current position, so
			// manual scrolling is not pulled back.
			m_NextScrollPosition = m_ScrollRect.normalizedPosition;
		}
	}

	private void InputScroll()
	{
		if (m_Selectables.Count > 0)
		{
			ScrollToSelected(false);
		}
	}

	public void ScrollToSelected(bool quickScroll)
	{
		int selectedIndex = -1;
		// With nothing selected, or a selection outside the cached list, the target is left
		// unchanged.
		Selectable selectable = (EventSystem.current.currentSelectedGameObject != null) ? EventSystem.current.currentSelectedGameObject.GetComponent<Selectable>() : null;

		if (selectable != null)
		{
			selectedIndex = m_Selectables.IndexOf(selectable);
		}

		if (selectedIndex > -1)
		{
			// Index 2 of 5 Selectables gives 2 / 4 = 0.5; with a single Selectable the divisor is
			// 1, which avoids dividing by zero and yields 0.
			float divisor = m_Selectables.Count > 1 ? m_Selectables.Count - 1f : 1f;
			if (quickScroll)
			{
				m_ScrollRect.normalizedPosition = new Vector2(selectedIndex / divisor, 0f);
				m_NextScrollPosition = m_ScrollRect.normalizedPosition;
			}
			else
			{
				m_NextScrollPosition = new Vector2(selectedIndex / divisor, 0f);
			}

			if (activeSelectable != m_Selectables[selectedIndex])
			{
				activeSelectable = m_Selectables[selectedIndex];
				OnSelectableChanged?.Invoke(m_Selectables[selectedIndex]);
			}
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
	}

	public void OnPointerExit(PointerEventData eventData)
	{
	}
}
