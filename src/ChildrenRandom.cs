/*
 * Shuffles this object's direct children into a random order each time it is enabled, re-enabling
 * the VerticalLayoutGroup so the layout follows the new sibling order.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChildrenRandom : MonoBehaviour
{
    void OnEnable()
    {
        //图片位置随机
        {
            GetComponent<VerticalLayoutGroup>().enabled = true;
            RectTransform[] rects = GetComponentsInChildren<RectTransform>();
            foreach(RectTransform rt in rects)
            {
                // GetComponentsInChildren also returns this object and deeper descendants, and
                // only direct children are moved.
                if (rt.parent == transform)
                {
                    rt.SetSiblingIndex(Random.Range(0, transform.childCount));
                }
            }
        }
    }

	// Update is called once per frame
	void Update ()
    {
	
	}
}
