/// <summary>
/// What an artifact class is: the offering pools it can come from, and whether events may take it
/// away.
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = false)]
public class ArtifactMeta : Attribute
{
	public ArtifactPool[] pools = [];

	public bool unremovable;
}
