/*
 * An InputField subclass that adds no members; the admin hash box uses it.
 */
using UnityEngine.UI;

public class InputTextField : InputField
{
}
