/// <summary>
/// Base for load parameters, where subclasses set resourceType in their constructors and supply an
/// identifying string and a copy through Clone.
/// </summary>
abstract public class BaseResourceParams
{
    public int resourceType;

    public abstract string GetUniqueId();

    public abstract BaseResourceParams Clone();

    public static string GenerateUniqueId(params string[] strElem)
    {
        // Needs at least one element, since strElem[0] is read first; ("a","b","c") yields
        // "a_b_c".
        string linkSymbol = strElem[0];

        for (int i = 1; i < strElem.Length; i++)
        {
            linkSymbol = linkSymbol + "_" + strElem[i];
        }

        return linkSymbol;
    }
}
