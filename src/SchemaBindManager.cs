/*
 * Exposes one shared SchemaBind through static methods, built from two fixed Resources paths. The
 * static constructor creates and loads it on first use of the class. Load and Unload act only when
 * the current state differs, so repeated calls do nothing. The getters and pickers forward
 * directly, and GetAllSchema turns lists into arrays.
 */
using UnityEngine;

public static class SchemaBindManager {

    private static SchemaBind schemaBind;
    private const string _BIND_CONF  = "MatchSimulator/schema_binds";
    private const string _GROUP_CONF = "MatchSimulator/schema_groups";

    static SchemaBindManager()
    {
        schemaBind = new SchemaBind(_BIND_CONF, _GROUP_CONF);
    }

    public static void Load()
    {
        if(!schemaBind.IsInitialized())
        {
            schemaBind.Load(_BIND_CONF, _GROUP_CONF);
        }
    }

    public static void Unload()
    {
        if(schemaBind.IsInitialized())
        {
            schemaBind.Unload();
        }
    }

    #region Getters

    /// <summary>
    /// After Unload this throws until Load runs again, because the shared instance's lists are null
    /// then.
    /// </summary>
    public static SchemaBind.SchemaBindInfo GetSchemaBindInfo(int id)
    {
        return schemaBind.GetSchemaBindInfo(id);
    }

    public static SchemaBind.SchemaGroupInfo GetSchemaGroupInfo(int schemaType)
    {
        return schemaBind.GetSchemaGroupInfo(schemaType);
    }

    public static bool SpecularEnabled { 
        get { return schemaBind.SpeculareEnabled; } 
        set { schemaBind.SpeculareEnabled = value; }
    }

    #endregion

    #region Bindings

    public static SchemaBind.SelectionError ExtractSchema(SchemaBind.SchemaGroupInfo groupInfo, ref SchemaBind.SchemaLoadInfo loadInfo, SchemaBind.SelectionOption selectionOption, int minIndex, int maxIndex)
    {
        return schemaBind.ExtractSchema(groupInfo, ref loadInfo, selectionOption, minIndex, maxIndex);
    }

    public static SchemaBind.SelectionError ExtractSchema(SchemaBind.SchemaGroupInfo groupInfo, ref SchemaBind.SchemaLoadInfo loadInfo, SchemaBind.SelectionOption selectionOption)
    {
        // Passing -1 for both bounds makes ExtractSchema draw from a group's whole index range.
        return schemaBind.ExtractSchema(groupInfo, ref loadInfo, selectionOption, -1, -1);
    }

    public static SchemaBind.SchemaLoadInfo[] GetAllSchema()
    {
        return schemaBind.GetAllSchema().ToArray();
    }

    public static SchemaBind.SchemaLoadInfo[] GetAllSchema(SchemaBind.SchemaGroupInfo groupInfo, SchemaBind.SelectionOption selectionOption)
    {
        return schemaBind.GetAllSchema(groupInfo, selectionOption).ToArray();
    }

    #endregion
}
