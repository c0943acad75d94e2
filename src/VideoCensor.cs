/*
 * Copies each ready video frame from the player's target texture into every listed render texture.
 */
using UnityEngine;
using UnityEngine.Video;

public class VideoCensor : MonoBehaviour
{
    public VideoPlayer videoPlayer;
    public RenderTexture[] renderTextures;

    void OnEnable()
    {
        // frameReady is raised only while sendFrameReadyEvents is on.
        videoPlayer.sendFrameReadyEvents = true;
        videoPlayer.frameReady += FrameReadyEventHandler;
    }

    void OnDisable()
    {
		// Removing the handler here pairs with OnEnable, so re-enabling does not add a second
		// copy.
		videoPlayer.frameReady -= FrameReadyEventHandler;
    }

    public void FrameReadyEventHandler(VideoPlayer source, long frameIdx)
    {
		foreach (var renderTexture in renderTextures)
		{
			Graphics.Blit(source.targetTexture, renderTexture);
		}
    }
}
