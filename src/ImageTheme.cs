/*
 * Puts the SpriteLink's sprite for the current theme on the Image on Awake and whenever doLoad is
 * called, and puts a random placeholder there on doClean. Each change is recorded with RecordUndo
 * first.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof (Image))]
public class ImageTheme : GraphicTheme
{
	public  SpriteLink sprite;
	private Image      m_Image;
	public  Image      image
	{ get { return m_Image == null ? m_Image = gameObject.GetComponent<Image>() : m_Image; } }
	
	private void Awake()
	{ 
		doLoad();
	}
	public override void doLoad()
	{ 
		RecordUndo();
		image.sprite = sprite.Load();
	}
	
	public override void doClean()
	{ 
		RecordUndo();
		image.sprite = EmptySprite;
	}
	
	// Use this for initialization
	private void Start()
	{ }
	
	// Update is called once per frame
	private void Update()
	{ }
}
