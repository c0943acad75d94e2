/*
 * HUD panel whose children slide in from, and out to, a screen-sized offset in the entryPosition
 * direction, each starting shortly after the one before. Becoming visible activates the
 * GameObject, fires BeforeShow, snaps every child off screen and tweens each one home, then fires
 * AfterShow. Becoming hidden tweens the children out and then deactivates the GameObject. The
 * coroutines wait on coroutineTimer, which only Update lowers by DeltaTime, so their pacing
 * follows the base class's DeltaTime rather than Unity's wait objects.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class AnimatedPanelHUD : HUDAnimController
{
	public enum EntryPosition
	{
		Up,
		Right,
		Down,
		Left
	}
	
	
	
	public List<RectTransform> children = new List<RectTransform>();
	
	public UITweener.Method    entryMethod;
	public UITweener.Method    exitMethod;

	private Coroutine animRoutine;
	
	public float animStepDuration = 0.2f;
	private Vector2 _outPosition = Vector2.zero;
	private float coroutineTimer = 0 ;
	public EntryPosition entryPosition;
	
	private Vector2 outPosition
	{ 
		get
		{ 
			if (_outPosition == Vector2.zero)
				OnRectTransformDimensionsChange();
			return _outPosition;
		}
	}
	
	void Reset()
	{ 
		this.children = new List<RectTransform>(this.gameObject.GetComponentsInChildren<RectTransform>());
	}
	
	public UnityEvent BeforeShow = new UnityEvent();
	public UnityEvent AfterShow  = new UnityEvent();
	
	void OnEnable()
	{
	}
	void OnDisable()
	{
		if(animRoutine != null) StopCoroutine(animRoutine);
	}
	
	protected override void VisibilityChanged()
	{ 
		if (animRoutine != null) StopCoroutine(animRoutine);
		if (visible)
		{ 
			gameObject.SetActive(true);
			animRoutine = StartCoroutine(ShowAnimation());
		}
		else
		{ 	
			animRoutine = StartCoroutine(HideAnimation());
		}
	}
	
	/// <summary>
	/// A child added here slides in on its own right away and takes part in later show and hide
	/// sequences.
	/// </summary>
	public void AddChild(RectTransform child)
	{ 
		child.anchoredPosition = outPosition;
		var twPos = TweenAnchoredPosition.Begin(child.gameObject, animStepDuration, Vector2.zero);
		twPos.method = entryMethod;
		children.Add(child);
	}
	
	IEnumerator ShowAnimation()
	{ 
		if(BeforeShow != null) BeforeShow.Invoke();
		HideChildren();
		for (int i = 0; i < children.Count; i++)
		{
			var trans = children[i];
			var twPos = TweenAnchoredPosition.Begin(trans.gameObject, animStepDuration, Vector2.zero);
			twPos.method = entryMethod;	
			// Starts are a tenth of a step apart: with 0.2 s steps, the children begin 0.02 s
			// apart.
			coroutineTimer = animStepDuration * 0.1f;
				while (coroutineTimer > 0)
				{
					yield return null;
				}
		}
		// AfterShow therefore fires 0.9 of a step after the last child's tween began.
		coroutineTimer = animStepDuration * 0.8f;
		while (coroutineTimer > 0)
		{
			yield return null;
		}
		if(AfterShow != null) AfterShow.Invoke();
	}
	
	IEnumerator HideAnimation()
	{ 
		Vector2 outPos = outPosition;
		foreach (var trans in children)
		{ 
			var twPos = TweenAnchoredPosition.Begin(trans.gameObject, animStepDuration, outPos);
			twPos.method = exitMethod;
			coroutineTimer = animStepDuration * 0.1f;
			while (coroutineTimer > 0)
			{
				yield return new WaitForEndOfFrame();
			}
		}
		coroutineTimer = animStepDuration * 0.8f;
		while (coroutineTimer > 0)
		{
			yield return new WaitForEndOfFrame();
		}
		// The children stay at the offset while the panel is inactive, and ShowAnimation places
		// them there again before the next slide-in.
		this.gameObject.SetActive(false);	

	}
	
	void HideChildren()
	{
		Vector2 outPos = outPosition;
		foreach (var trans in children)
		{
			trans.anchoredPosition = outPos;	
			
		}
	}
	
	private void OnRectTransformDimensionsChange()
	{ 
		switch (entryPosition)
		{ 
			case EntryPosition.Up:
				_outPosition = new Vector2(0, Screen.height);
				break;
			case EntryPosition.Right:
				_outPosition = new Vector2(Screen.width, 0);
				break;
			case EntryPosition.Down:
				_outPosition = new Vector2(0, -Screen.height);
				break;
			case EntryPosition.Left:
				_outPosition = new Vector2(-Screen.width, 0);
				break;
		}
	}
	
	public void Update()
	{ 
		base.Update();
		// Counts down the shared wait timer; it goes negative between waits, and each wait sets it
		// afresh before looping.
		coroutineTimer -= DeltaTime;
	}
}
