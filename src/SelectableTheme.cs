/*
 * Reskins a Selectable's highlighted, pressed and disabled transition sprites from three
 * SpriteLinks under the current theme, on Awake and on doLoad. The nested SpriteState holds the
 * links, while selectable.spriteState is the UnityEngine.UI struct. That struct is copied, edited
 * and assigned back, because changes to the copy alone would not reach the Selectable.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Selectable))]
public class SelectableTheme : GraphicTheme
{
	[System.Serializable]
	public class SpriteState
	{
		public SpriteLink highlightedSprite = new SpriteLink();
		public SpriteLink pressedSprite     = new SpriteLink();
		public SpriteLink disabledSprite    = new SpriteLink();
	}
	
	public  SpriteState spriteState = new SpriteState();
	private Selectable  m_Selectable;
	public  Selectable  selectable
	{ get { return m_Selectable == null ? m_Selectable = gameObject.GetComponent<Selectable>() : m_Selectable; } }
	
	private void Awake()
	{ 
		doLoad();
	}
	
	public override void doLoad()
	{ 
		RecordUndo();
		var state   = selectable.spriteState;
		var sprite = spriteState.disabledSprite.Load();
		// A link that resolves to nothing leaves that slot's current sprite as it was.
		if (sprite)
			state.disabledSprite = sprite;
		sprite = spriteState.highlightedSprite.Load();
		if (sprite)
			state.highlightedSprite = sprite;
		sprite = spriteState.pressedSprite.Load();
		if (sprite)
			state.pressedSprite = sprite;
		selectable.spriteState = state;
	}
	
	public override void doClean()
	{
		RecordUndo();
		var state   = selectable.spriteState;
		var sprite = spriteState.disabledSprite.Load();
		// Only slots whose link resolves get the placeholder; the others keep their sprites.
		if (sprite)
			state.disabledSprite = EmptySprite;
		sprite = spriteState.highlightedSprite.Load();
		if (sprite)
			state.highlightedSprite = EmptySprite;
		sprite = spriteState.pressedSprite.Load();
		if (sprite)
			state.pressedSprite = EmptySprite;
		selectable.spriteState = state;
	}
	
	// Use this for initialization
	private void Start()
	{ }
	
	// Update is called once per frame
	private void Update()
	{ }
}
