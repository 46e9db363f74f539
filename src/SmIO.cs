/// <summary>
/// Save data to a file. Used for SmManager support.
/// </summary>
public interface SmSaver
{
	/// <summary>
	/// The saver receives the path; the loader takes none.
	/// </summary>
	void DoSave(string path);
}

/// <summary>
/// Load data from a file. Used for SmManager support.
/// </summary>
public interface SmLoader
{
	void DoLoad();
}
