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
		var sprite2 = spriteState.disabledSprite.Load();
		if (sprite2)
			state.disabledSprite = sprite2;
		sprite2 = spriteState.highlightedSprite.Load();
		if (sprite2)
			state.highlightedSprite = sprite2;
		sprite2 = spriteState.pressedSprite.Load();
		if (sprite2)
			state.pressedSprite = sprite2;
		selectable.spriteState = state;
	}
	
	public override void doClean()
	{
		RecordUndo();
		var state   = selectable.spriteState;
		var sprite2 = spriteState.disabledSprite.Load();
		if (sprite2)
			state.disabledSprite = EmptySprite;
		sprite2 = spriteState.highlightedSprite.Load();
		if (sprite2)
			state.highlightedSprite = EmptySprite;
		sprite2 = spriteState.pressedSprite.Load();
		if (sprite2)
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
