/*
 * Shows a paged set of guide slides for the courses listed in
 * AppControllerNetwork.instance.courcesIds. On every enable it gathers the slides of each matching
 * GuideInfo in array order and hides the slides of all entries. It then either opens the first
 * page or, with nothing to show, sends OnGuidesBack to AppController. NextInfo and PrevInfo page
 * with wrap-around and keep indexLabel in the form page/total.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Guidelines : MonoBehaviour {

	[System.Serializable]
	public class GuideInfo
	{
		public string courceIs;
		public GameObject[] slides;
	}

	public GuideInfo[] guidesInfo;
	public GameObject nextButton;
	public GameObject prevButton;
	public Text indexLabel;
	public List<GameObject> currentGuidelines ;

	/// <summary>
	/// -1 means no page has been shown yet, so the first NextInfo lands on index 0.
	/// </summary>
	public int currentGunIndex = -1 ;
	// Use this for initialization
	void Start () {
		
	}

	public bool isAvailable()
	{
		int total = 0;
		foreach (GuideInfo item in guidesInfo) 
		{
			if(AppControllerNetwork.instance.courcesIds.Contains(item.courceIs))
				total ++;

		}

		// True when at least one GuideInfo matches a current course.
		if(total > 0) return true;
		return false;
	}

	void SetupGuidelines()
	{
		if(currentGuidelines == null)
			currentGuidelines = new List<GameObject>();

		currentGuidelines.Clear();

		foreach (GuideInfo item in guidesInfo) 
		{
			if(AppControllerNetwork.instance.courcesIds.Contains(item.courceIs))
			{
				currentGuidelines.AddRange(item.slides);
			}
			foreach (GameObject obj in item.slides) 
			{
				obj.SetActive(false);
			}

		}

		currentGunIndex = -1 ;
        if (currentGuidelines == null || currentGuidelines.Count == 0)
        {
            AppController.instance.SendMessage("OnGuidesBack", SendMessageOptions.DontRequireReceiver);
        }
		else
			NextInfo();
		
	}

	void OnEnable()
	{
		SetupGuidelines();
	}

	// Update is called once per frame
	void Update () {
		
	}

    void NextInfo()
	{
		// Wraps past the end: with 3 slides, index 2 goes to 0.
		if(currentGunIndex < currentGuidelines.Count -1 )
			currentGunIndex ++ ;
		else
			currentGunIndex = 0 ;
        // Example: index 0 of 3 slides shows 1/3.
        indexLabel.text = (currentGunIndex + 1).ToString() + "/" + currentGuidelines.Count.ToString();

        foreach (GameObject item in currentGuidelines) 
		{
			item.SetActive(false);
		}
		
		currentGuidelines[currentGunIndex].SetActive(true);
		
	}
	
	void PrevInfo()
	{
		
		// Wraps before the start: with 3 slides, index 0 goes to 2.
		if(currentGunIndex > 0 )
			currentGunIndex -- ;
		else
			currentGunIndex = currentGuidelines.Count -1 ;

		indexLabel.text = (currentGunIndex + 1).ToString() + "/" + currentGuidelines.Count.ToString();

        foreach (GameObject item in currentGuidelines)
		{
			item.SetActive(false);
		}
		
		currentGuidelines[currentGunIndex].SetActive(true);
		
	}




}
