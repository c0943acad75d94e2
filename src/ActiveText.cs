/*
 * Slide-in text panel that toggles on click, shows itself whenever its text changes, and hides
 * again after visibleDuration seconds of unscaled time. Setting Visible restarts that timer. On a
 * real change it stops any running animation coroutine and starts a show or hide one. Showing
 * snaps the panel to an offset outside its own bounds and tweens it home while the arrow turns to
 * 180 degrees; hiding tweens it back out and turns the arrow to 0. The offset comes from
 * entryPosition and the rect's size, scaled by outPercent.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ActiveText : MonoBehaviour, IPointerClickHandler
{
	
	public enum EntryPosition
	{
		Up,
		Right,
		Down,
		Left
	}
	
	[SerializeField]private Text      text;
	public                  string    TextStr
	{       get { return text.text; } set
		{ 
			// Skipping equal text keeps an unchanged assignment from reopening the panel and
			// resetting its timer.
			if (text.text == value) return;
			text.text = value;
			this.Visible = true;
			// Text that fails NotNullOrEmpty gives alpha 0, so the panel can count as visible yet
			// show nothing.
			this.canvas.alpha = value.NotNullOrEmpty() ? 1 : 0;
		} }
	private                 RectTransform m_Rect;
	public                  RectTransform rectTransform
	{ get { return m_Rect == null ? m_Rect = UTILES.GetRect(this.gameObject) : m_Rect; } }
	private CanvasGroup m_canvas;
	private CanvasGroup canvas
	{ get { return m_canvas == null ? m_canvas = this.gameObject.GetComponent<CanvasGroup>() : m_canvas; } }
	
	[SerializeField][HideInInspector] protected  bool     _visible;
	public                                       RectTransform arrowTrans;
	public                                       float     visibleDuration = 60f;
	public                                       float     visibleTimer;
	public                                       float     outPercent      = 0.6f;
	private                                      Vector2   _outPosition     = Vector2.zero;

	public UITweener.Method    entryMethod;
	public UITweener.Method    exitMethod;

	public float animStepDuration = 0.2f;
	public bool Visible
	{ 
		get { return _visible; }
		set 
		{ 
			// Any assignment of true restarts the countdown, even when already visible, so each
			// new message gets the full visibleDuration.
			if (value)
			{ 
				visibleTimer = 0;
			}
			if (_visible == value) return;
			_visible = value;
			UTILES.setDirty(this);
			this.VisibilityChanged();
		}
		
	}
	
	public EntryPosition entryPosition;
	
	private Vector2 outPosition
	{ 
		get
		{ 
			// Zero means not computed yet; a zero-sized rect keeps the result at zero, so it is
			// recomputed on every read.
			if (_outPosition == Vector2.zero)
				OnRectTransformDimensionsChange();
			// Example: Up with a rect 100 units high and outPercent 0.6 gives (0, 60).
			return _outPosition * outPercent;
		}
	}
	
	
	void OnEnable()
	{ 
		this.canvas.alpha = TextStr.NotNullOrEmpty() ? 1 : 0;
	}
	private Coroutine animRoutine;
	void OnDisable()
	{ 
		if (animRoutine != null) StopCoroutine(animRoutine);
	}
	
	protected void VisibilityChanged()
	{ 
		if (animRoutine != null) StopCoroutine(animRoutine);
		if (_visible)
		{ 
			animRoutine = StartCoroutine(ShowAnimation());
		}
		else
		{ 	
			animRoutine = StartCoroutine(HideAnimation());
		}
	}
	
	IEnumerator ShowAnimation()
	{ 
		Vector2 outPos = outPosition;
		rectTransform.anchoredPosition = outPos;
		var twPos = TweenAnchoredPosition.Begin(gameObject, animStepDuration, Vector2.zero);
		twPos.method = entryMethod;
		TweenRotation.Begin(arrowTrans.gameObject, animStepDuration * 1, Quaternion.Euler(0, 0, 180));
		yield return new WaitForSecondsRealtime(animStepDuration);
	}
	IEnumerator HideAnimation()
	{ 
		Vector2 outPos = outPosition;
		var twPos = TweenAnchoredPosition.Begin(gameObject, animStepDuration, outPos);
		twPos.method = exitMethod;
		TweenRotation.Begin(arrowTrans.gameObject, animStepDuration * 1, Quaternion.Euler(0, 0, 0));
		yield return new WaitForSecondsRealtime(animStepDuration);
		
	}
	
	
	private void OnRectTransformDimensionsChange()
	{ 
		Bounds bounds = UTILES.GetBounds(rectTransform);
		
		switch (entryPosition)
		{ 
			case EntryPosition.Up:
				_outPosition = new Vector2(0, bounds.size.y);
				break;
			case EntryPosition.Right:
				_outPosition = new Vector2(bounds.size.x, 0);
				break;
			case EntryPosition.Down:
				_outPosition = new Vector2(0, -bounds.size.y);
				break;
			case EntryPosition.Left:
				_outPosition = new Vector2(-bounds.size.x, 0);
				break;
		}
	}
	

	
	public void OnPointerClick(PointerEventData eventData)
	{
		this.Visible = !this.Visible;
	}
	
	public void Update()
	{	
		// Counts unscaled time, so a timeScale of zero does not hold the panel open; with the
		// default of 60 it hides after a minute.
		if(_visible)
		{
			visibleTimer += Time.unscaledDeltaTime;
			if(visibleTimer > visibleDuration)
			{
				this.Visible = false;
			}
		}
	}
}
