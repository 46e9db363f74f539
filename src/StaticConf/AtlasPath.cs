namespace StaticConf
{
    public static class AtlasPath
    {
				/// <summary>
				/// Folder under Resources that Resources.Load uses.
				/// </summary>
				public const string pathForResources = "AtlasTextures/"; //all atlas must be in the Resources/AtlasTextures folder if we want to use it with Resources.Load!
				/// <summary>
				/// Suffixes added to an atlas name to pick a variant, for example "name_low".
				/// </summary>
				public const string suffixRef = "_ref";
        public const string suffixLow = "_low";
        public const string suffixHigh = "_high";
    }
}
