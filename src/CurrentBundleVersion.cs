/// <summary>
/// The bundle version shown by ShowVersion.
/// </summary>
public static class CurrentBundleVersion {
	public static readonly string version = "1.0.0";
}
