/*
 * On every enable, moves all listed children a full screen width or height away in the
 * entryPosition direction, then tweens them back to anchored zero one after another.
 * BeforeAnimation fires first, and AfterAnimation fires once the last tween has had time to
 * finish. Disabling stops the sequence.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class AnimatedPanel : MonoBehaviour
{
	
	
	public enum EntryPosition
	{
		Up,
		Right,
		Down,
		Left
	}
	public RectTransform[] children;
	
	public UITweener.Method    entryMethod;

	private Coroutine animRoutine;
	
	public float animStepDuration = 0.2f;
	private Vector2 _outPosition = Vector2.zero;
	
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

	public UnityEvent BeforeAnimation = new UnityEvent();
	public UnityEvent AfterAnimation  = new UnityEvent();
	// Use this for initialization
	void Start()
	{
	}
	
	// Update is called once per frame
	void Update()
	{
	}
	
	void Reset()
	{ 
		// GetComponentsInChildren also returns this object's own RectTransform, so the panel
		// itself is in the list unless it is removed.
		this.children = this.gameObject.GetComponentsInChildren<RectTransform>();
	}
	
	void OnEnable()
	{ 
		if(animRoutine != null) StopCoroutine(animRoutine);
		animRoutine = StartCoroutine(StartAnimation());
	}
	
	void OnDisable()
	{
		if(animRoutine != null) StopCoroutine(animRoutine);
	}
	
	IEnumerator StartAnimation()
	{ 
		if(BeforeAnimation != null) BeforeAnimation.Invoke();
		Vector2 outPos = outPosition;
		foreach (var child in children)
		{
			child.anchoredPosition = outPos;	
		}
		foreach (var trans in children)
		{ 
			var twPos = TweenAnchoredPosition.Begin(trans.gameObject, animStepDuration, Vector2.zero);
			twPos.method = entryMethod;	
			// Starts are staggered by a fifth of a step: with 0.2 s steps, child n starts at n *
			// 0.04 s. WaitForSeconds follows scaled time.
			yield return new WaitForSeconds(animStepDuration * 0.2f);
		}
		// Together with the last 0.2-step wait, this ends one full step after the last tween
		// began, which is that tween's duration.
		yield return new WaitForSeconds(animStepDuration * 0.8f);
		if(AfterAnimation != null) AfterAnimation.Invoke();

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
}
