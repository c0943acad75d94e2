/*
 * Moves UI focus with the keyboard: Tab goes to the Selectable below the current one and Shift+Tab
 * to the one above, following Unity's navigation, and an InputField target also gets a synthetic
 * click. With no neighbour in that direction, focus goes to the first entry of
 * Selectable.allSelectables.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
public class UITabNavigator : MonoBehaviour
{
	private EventSystem system;
	// Use this for initialization
	private void Start()
	{ 
		system = EventSystem.current;
	}
	
	// Update is called once per frame
	private void Update()
	{ 
		if (Input.GetKeyDown(KeyCode.Tab))
		{ 
			// Nothing happens unless the selected object has a Selectable.
			if (system.currentSelectedGameObject != null && system.currentSelectedGameObject.GetComponent<Selectable>() != null)
			{ 
				Selectable next = Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift)
									  ? system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnUp()
									  : system.currentSelectedGameObject.GetComponent<Selectable>().FindSelectableOnDown();
				if (next != null)
				{ 
					var inp = next.GetComponent<InputField>();
					if (inp != null)
						inp.OnPointerClick(new PointerEventData(system));
					//if it's an input field, also set the text caret
					system.SetSelectedGameObject(next.gameObject);
				}
				else
				{ 
					next = Selectable.allSelectables[0];
					system.SetSelectedGameObject(next.gameObject);
				}
			}
		}
	}
}
