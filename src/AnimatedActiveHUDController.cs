/*
 * Plays the showAnimation clip by hand: speed is 0, and each frame the time moves by DeltaTime *
 * fadeSpeed, forward while visible and backward while hidden. A hide starts from the clip's end
 * and deactivates the GameObject at time 0. A show starts at 0 and drops animState at the end,
 * which also makes fullVisible true.
 */
using UnityEngine;

[RequireComponent(typeof (Animation))]
public class AnimatedActiveHUDController : HUDAnimController
{
	
	public string showAnimation ;
	private AnimationState animState ;
	
	public bool fullVisible
	{ 
		get 
		{ 
			if (animState)
				return animState.time >= animState.length;
			return true;
		}
			
	}
	
	private void OnEnable()
	{ 
		if (!visible)
			Alpha = 0;
		
	}
	
	public void Update()
	{ 	
		if (animState == null)
			return;
		UpdateDeltaTime();
		
		if (this.Visible)
			animState.time += DeltaTime * fadeSpeed;
		else
			animState.time -= DeltaTime * fadeSpeed;
		// Outside play mode the Animation does not evaluate itself, so the pose is sampled here.
		if (!Application.isPlaying)
			this.GetComponent<Animation>().Sample();
		if (!this.visible && animState.time <= 0)
			this.gameObject.SetActive(false);
		if (this.visible && animState.time >= animState.length)
			animState = null;
	}
	
	protected override void VisibilityChanged()
	{ 
		base.VisibilityChanged();
		
		animState = this.GetComponent<Animation>() [showAnimation] ;
		
		this.GetComponent<Animation>().Stop();
		animState.enabled = true;
		animState.weight = 1;
		animState.speed = 0;
		animState.time = this.visible ? 0 : animState.length;
		
		if (this.visible)
			this.gameObject.SetActive(true);
	}
}
