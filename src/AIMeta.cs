/// <summary>
/// Class or struct metadata: screenshot exclusion flag and optional home zone type.
/// </summary>
[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
public class AIMeta: Attribute
{
    public bool omitFromScreenshots = false;
    public Type? homeZone;
}
