// Stands in for Easy Save 2's ES2Settings: where a reader looks for its file.
public class ES2Settings
{
	public enum SaveLocation { File, Resources }

	public SaveLocation saveLocation = SaveLocation.File;
}
