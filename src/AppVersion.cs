/// <summary>
/// A build variant held in a static field; it starts as standard and, being static, stays set
/// across scene loads.
/// </summary>
public static class AppVersion
{
	public enum Version { standard, stereotype }

	public static Version version = Version.standard;
}
