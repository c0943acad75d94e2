using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class SpriteLink
{
	public string name;
	public string path;
	
	public Sprite Load()
	{ 
		return GetSprite(name, path);
	}
	
	/// <summary>
	/// Loads every sprite under Resources at theme/path and returns the first whose name matches.
	/// For example, path Buttons under theme Dark searches Dark/Buttons, then falls back once to
	/// the default theme's folder. Returns null when neither folder has the sprite.
	/// </summary>
	public static Sprite GetSprite(string name, string path, string themeName = "")
	{ 
		var curPath = (UTILES.IsNullOrEmpty(themeName) ? GraphicTheme.Current : themeName) + "/" + path;
		var sprites = Resources.LoadAll<Sprite>(curPath);
		foreach (var sprite in sprites)
		{ 
			if (sprite.name == name)
				return sprite;
		}
		
		if (themeName != GraphicTheme.ThemeDefaultValue)
			return GetSprite(name, path, GraphicTheme.ThemeDefaultValue);
		return null;
	}
}
