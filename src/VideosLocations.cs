/*
 * Asset listing sign videos by subject, plus tables that pair resource paths with other paths and
 * identifiers with titles. Instance loads the VideosLocations asset from Resources on first use,
 * passes it through UTILES.Clone and caches the result. GetSignInfo searches
 * UserGameData.Instance's video lists, not this asset's videos.
 */
using UnityEngine;
using System.Collections.Generic;

public class VideosLocations : ScriptableObject {
	[SerializeField]
	TextAsset namesTableText;

	[SerializeField]
	TextAsset signVideosLocations;

	public List<VideosSubject> videos = new List<VideosSubject>();
	
	public List<VideoFileName> videosTable = new List<VideoFileName>();
	public List<FileHashArabized> filesHashTable = new  List<FileHashArabized>();
	
	
	[System.Serializable]
	public class VideoFileName{
		
		public string resourcePath;
		public string orginalPath;
	}
	[System.Serializable]
	public class FileHashArabized{
		public string guid;
		public string title;
	}
	[System.Serializable]
	public class VideoContact
	{
		
		public string arabictext;
		public string text;
		[ResourcesAssetsLink(typeof(Object), "Video")]
		public string resourcePath;
		public string orginalPath;
	}
	[System.Serializable]
	public class VideosSubject
	{
		public string arabicCategory; //subject
		public  string category; //subject
		public string englishCategory; //subject

		public string text;
		public string arabictext;
		public string orginalPath;
		public List<VideoContact> videos = new List<VideoContact>();
	}
	static VideosLocations instance;
	public static VideosLocations Instance{
		get{
			// Unity's null check also catches a destroyed object, so a destroyed cached instance
			// is loaded again.
			if(instance == null){
				instance = UTILES.Clone(Resources.Load<VideosLocations>("VideosLocations"));
			}
			return instance;
			}
	}
	
	/// <summary>
	/// Returns at the first video whose resourcePath matches exactly and writes out its subject's
	/// category and its text; with no match it returns false and leaves both ref values untouched.
	/// </summary>
	public bool GetSignInfo(string resourcePath,ref string category,ref string text )
	{
		for (int i = 0; i < UserGameData.Instance.videos.Count; i++) {
			foreach (var _video in UserGameData.Instance.videos[i].videos) {
				if(_video.resourcePath == resourcePath)
				{
					category = UserGameData.Instance.videos[i].category;
					text = _video.text;
					return true;
				}
			}
		}
		return false;
	}
}
