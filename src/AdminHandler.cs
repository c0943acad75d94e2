/*
 * Gates the app on whether a number stored in hash.txt under the persistent data path equals the
 * hash code of the first network adapter's physical address. A hidden admin panel shows the stored
 * number and the address, and it can overwrite that number. The panel opens after six clicks on
 * the admin hotspot within five seconds of the first click. Pointer enter and exit restart the
 * click count. Confirming the panel writes the typed number to the file that IsAuthenticated reads
 * back.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

public class AdminHandler : MonoBehaviour
{
	/// <summary>
	/// Awake sets this, so it holds whichever instance woke last.
	/// </summary>
	public static AdminHandler instance { get; private set; }

    public GameObject hashPanel;
    public InputTextField hash;
	public Text macAddress;
	
	public int clickCount;
	private int totalClicks = 6;
	private int timeInterval = 5;
	private DateTime startTime;

    private string hashFilePath;

	void Awake()
	{
		instance = this;
        // GetHash and SetHash both read and write this one path.
        hashFilePath = Path.Combine(Application.persistentDataPath, "hash.txt");
    }

	// Use this for initialization
	void Start ()
	{
	}

    public bool IsAuthenticated()
    {
		string macAddr = GetMacAddress();
		// If no adapter has an address, this is the hash of an empty string, which is still
		// compared against the stored number.
		int macAddressHash = macAddr.GetHashCode();
		Debug.Log("macAddress : " + macAddr);
		
		return (macAddressHash == GetHash());
    }

    private void OnAdminHash()
    {
		// The start time is taken only on the first click of a series.
		if (clickCount == 0)
		{
			startTime = DateTime.Now;
		}
		
		clickCount++;
		if (clickCount >= totalClicks)
		{
			// With a first click at 0 s, a sixth click at 4.8 s opens the panel and one at 5.2 s
			// does not. The count is not reset in that case, so later clicks keep measuring from 0
			// s until Reset runs.
			if (DateTime.Now.Subtract(startTime).TotalSeconds <= timeInterval)
			{
				Reset();
                hashPanel.SetFadeEnable(true);
                hash.text = GetHash().ToString();
                macAddress.text = GetMacAddress();
			}
		}
	}

    private void OnAdminHashOk()
    {
        // An empty field is stored as 0. Text that is not a number makes int.Parse throw before
        // anything is written.
        if (string.IsNullOrEmpty(hash.text))
        {
            hash.text = "0";
        }

        SetHash(int.Parse(hash.text));
        hashPanel.SetFadeEnable(false);
    }

    private void OnAdminHashCancel()
    {
        hashPanel.SetFadeEnable(false);
    }

    private int GetHash()
    {
        string content = string.Empty;
        // URL-style paths are read through WWW, busy-waiting on the main thread until the request
        // completes.
        if (hashFilePath.Contains("://"))
        {
            var www = new WWW(hashFilePath);
            while (!www.isDone) { }
            content = www.text;
        }
        else if (File.Exists(hashFilePath))
        {
            content = File.ReadAllText(hashFilePath);
        }

        int hash = 0;
        // A missing file or unparsable content gives 0, because TryParse sets its out value to 0
        // on failure.
        bool result = int.TryParse(content, out hash);
        return hash;
    }

    private void SetHash(int hash)
    {
		File.WriteAllText(hashFilePath, hash.ToString());
    }
    
    public void OnPointerEnter()
	{
		Reset();
	}

	public void OnPointerExit()
	{
		Reset();
	}
	
	private void Reset()
	{
		clickCount = 0;
		startTime = DateTime.MinValue;
	}

	private void CopyFile(string sourcePath, string destPath)
	{
		string content = string.Empty;
		if (sourcePath.Contains("://"))
		{
			var www = new WWW(sourcePath);
			while (!www.isDone) { }
			content = www.text;
		}
		else if (File.Exists(sourcePath))
		{
			content = File.ReadAllText(sourcePath);
		}

		File.WriteAllText(destPath, content);
	}
	
	private string GetMacAddress()
	{
		string macAddress = string.Empty;

		System.Net.NetworkInformation.NetworkInterface[] adapters = System.Net.NetworkInformation.NetworkInterface.GetAllNetworkInterfaces();

		foreach (System.Net.NetworkInformation.NetworkInterface adapter in adapters)
		{
			System.Net.NetworkInformation.PhysicalAddress address = adapter.GetPhysicalAddress();
			// The first adapter with a non-empty address wins, in the order
			// GetAllNetworkInterfaces returns them.
			if (!string.IsNullOrEmpty(address.ToString()))
			{
				macAddress = address.ToString();
				return macAddress;
			}
		}

		return string.Empty;
	}
}
