/*
 * Shows a 0–1 value as a filled image and as a tick turned clockwise by the same fraction, so 0.25
 * gives -90°.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoundTimerBarGUI : MonoBehaviour
{

    public Transform tickAnchor;
    public Image progressImage;
    // Use this for initialization
    void Start()
    {

    }

    public void SetValue(float value)
    {
        tickAnchor.rotation = Quaternion.Euler(0, 0, -value * 360);
        progressImage.fillAmount = value;
    }

}
