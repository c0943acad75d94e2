using System;

/// <summary>
/// Inspector link of a string field to the Resources assets of a type under a path.
/// </summary>
[AttributeUsage(AttributeTargets.Field)]
public class ResourcesAssetsLinkAttribute : Attribute
{
	public readonly Type type;
	public readonly string path;

	public ResourcesAssetsLinkAttribute(Type type, string path)
	{
		this.type = type;
		this.path = path;
	}
}
