/*
 * Starts at zero alpha when enabled, activates its GameObject on becoming visible, and deactivates
 * it once hidden with Alpha back at zero.
 */
using UnityEngine;

public class ActiveHUDController : HUDAnimController
{
	public void OnEnable()
	{ 
		Alpha = 0;
	}
	
	public void Update()
	{ 
		base.Update();
		if (!this.visible && this.Alpha <= 0)
			this.gameObject.SetActive(false);
	}
	
	protected override void VisibilityChanged()
	{ 
		base.VisibilityChanged();
		if (this.visible)
			this.gameObject.SetActive(true);
	}
}
