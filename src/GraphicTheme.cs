/*
 * Base for components that reskin UI graphics by theme. The theme name lives in PlayerPrefs, and
 * assigning a different Current saves it and calls doLoad on every GraphicTheme that Resources can
 * find, inactive ones included. Subclasses implement doLoad to apply the current theme and doClean
 * to swap in EmptySprite, a random one of four one-pixel sprites cut from a shared texture that is
 * built on first use.
 */
using UnityEngine;
using UnityEngine.UI;

public abstract class GraphicTheme : MonoBehaviour
{
	public static string ThemeDefaultValue = "GUI";
	public static string ThemePresKey = "CurrentTheme";
	private static Texture2D m_texture;
	private static Sprite[]  m_sprites;
	private static Texture2D SpritesTexture
	{
		get
		{ 
			if (m_texture == null)
			{ 
				// Only the four lower-left pixels are set, and each sprite below covers one of
				// them; point filtering keeps each pixel's colour from blending.
				m_texture = new Texture2D(4, 4, TextureFormat.RGBA32, false, false);
				m_texture.filterMode = FilterMode.Point;
				m_texture.SetPixel(0, 0, new Color(0.0f, 1.0f, 1.0f, 0.2f));
				m_texture.SetPixel(1, 0, new Color(1.0f, 0.0f, 1.0f, 0.2f));
				m_texture.SetPixel(0, 1, new Color(1.0f, 1.0f, 0.0f, 0.2f));
				m_texture.SetPixel(1, 1, new Color(1.0f, 1.0f, 1.0f, 0.2f));
				m_texture.Apply();
			}
			return m_texture;
		}
	}
	public static Sprite[] Sprites
	{
		get
		{ 
			if (m_sprites == null)
			{ 
				m_sprites    = new Sprite[4];
				m_sprites[0] = Sprite.Create(SpritesTexture, new Rect(0.0f, 0.0f, 1.0f, 1.0f), new Vector2(0.5f, 0.5f), 100.0f);
				m_sprites[1] = Sprite.Create(SpritesTexture, new Rect(1.0f, 0.0f, 1.0f, 1.0f), new Vector2(0.5f, 0.5f), 100.0f);
				m_sprites[2] = Sprite.Create(SpritesTexture, new Rect(0.0f, 1.0f, 1.0f, 1.0f), new Vector2(0.5f, 0.5f), 100.0f);
				m_sprites[3] = Sprite.Create(SpritesTexture, new Rect(1.0f, 1.0f, 1.0f, 1.0f), new Vector2(0.5f, 0.5f), 100.0f);
			}
			return m_sprites;
		}
	}
	
	public Sprite EmptySprite
	{
		// Random.Range with int bounds excludes the upper one, so the index runs from 0 to 3.
		get { return Sprites[Random.Range(0, Sprites.Length)]; }
	}
	
	public static string Current
	{
		get { return PlayerPrefs.GetString(ThemePresKey, ThemeDefaultValue); }
		set
		{ 
			// Equal names return early, so setting the current theme again does not reload every
			// component.
			if (Current == value) return;
			PlayerPrefs.SetString(ThemePresKey, value);
			doSwitchAll();
		}
	}
	
	
	public static void doSwitchAll()
	{ 
		GraphicTheme[] themes = Resources.FindObjectsOfTypeAll<GraphicTheme>();
		foreach (var theme in themes)
		{
			theme.doLoad();
		}
	}
	
	
	public void RecordUndo()
	{
		UTILES.setDirty(this);
	}
	
	
	public abstract void doLoad();
	public abstract void doClean();
}
