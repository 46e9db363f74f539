/// <summary>
/// An object that both loads and saves its data; SaveManager registers it in both lists.
/// </summary>
public interface LoaderAndSaver : SmLoader, SmSaver
{
}
