/*
 * Lets an enum member carry display text through TextAttribute. ToText returns that text, or the
 * member's name when it has none or when the value is not a single named member, such as a
 * combination of flags.
 */
using System.Reflection;

public class TextAttribute : System.Attribute
{
	public string Text;
	
	public TextAttribute(string text)
	{ 
		Text = text;
	}
}

public static class EnumExtender
{
	public static string ToText(this System.Enum enumeration)
	{ 
		MemberInfo[] members = enumeration.GetType().GetMember(enumeration.ToString());
		if (members != null && members.Length > 0)
		{ 
			object[] attributes = members[0].GetCustomAttributes(typeof (TextAttribute), false);
			if (attributes != null && attributes.Length > 0)
				return ((TextAttribute) attributes[0]).Text;
		}
		return enumeration.ToString();
	}
}
