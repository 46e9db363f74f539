/*
 * Loads a tree of schema groups and a list of schema binds from two JSON text assets under
 * Resources, then answers lookups and random picks over them. Load parses the groups first, then
 * the binds, and sets initialized, so later Load calls do nothing until Unload clears both lists.
 * A bind stores hash codes of its JSON strings plus per-event masks and timeout values. A group
 * stores a count of numbered schema names that share a prefix, and a slash-joined path.
 * ExtractSchema picks one name at random, optionally descending into subgroups through
 * GetRandomGroupInfo, while GetAllSchema lists every name.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Globalization;
using MiniJSON;

public class SchemaBind
{
    #region Subclasses

    /// <summary>
    /// id, action, schemaType and schemaLogicType hold hash codes of the JSON strings, and each
    /// mask is the OR of the integer values of the events that set the matching flag.
    /// </summary>
    public class SchemaBindInfo
    {
        public int id;
        public int action;
        public int schemaType;
        public int schemaLogicType;
        public int endConditionsMask;
        public int setTimeoutMask;
        public int mulTimeoutMask;
        /// <summary>
        /// Keyed by the event's integer value; Add throws when one event is listed twice with the
        /// same timeout flag.
        /// </summary>
        private Dictionary<int, float> setTimeoutValues = new Dictionary<int, float>();
        private Dictionary<int, float> mulTimeoutValues = new Dictionary<int, float>();

        public void AddTimeoutSet(GameEvent evnt, float val) { setTimeoutValues.Add((int)evnt, val); }
        public void AddTimeoutMul(GameEvent evnt, float val) { mulTimeoutValues.Add((int)evnt, val); }

        /// <summary>
        /// Returns false and leaves val untouched when the event has no stored value, so a caller
        /// can preload a default into val.
        /// </summary>
        public bool GetTimeoutSetValue(GameEvent evnt, ref float val)
        {
            bool got = false;
            if(setTimeoutValues.ContainsKey((int)evnt))
            {
                val = setTimeoutValues[(int)evnt];
                got = true;
            }

            return got;
        }

        public bool GetTimeoutMulValue(GameEvent evnt, ref float val)
        {
            bool got = false;
            if(mulTimeoutValues.ContainsKey((int)evnt))
            {
                val = mulTimeoutValues[(int)evnt];
                got = true;
            }

            return got;
        }
    }

    /// <summary>
    /// A group's names are prefix plus an index from 0 to amount-1, its path joins the names from
    /// the root with '/', and groups holds the child nodes.
    /// </summary>
    public class SchemaGroupInfo
    {
        public readonly int id;
        public readonly string name;
        public readonly int amount;
        public readonly string path;
        public readonly string prefix;
        public readonly SchemaGroupInfo[] groups;

        /// <summary>
        /// Walks a separator-delimited path through child groups. Trim drops leading and trailing
        /// separators, and the Substring after the first segment keeps its separator, which the
        /// next call trims. Example: 'a/b' checks child 'a', then calls it with '/b', which becomes
        /// 'b'. An empty path gives false.
        /// </summary>
        public bool HasGroup(string path, char separator)
        {
            string    notSlashedPath = path.Trim(separator);
            string [] separated = notSlashedPath.Split(separator);

            if(separated.Length > 1)
            {
                if(HasGroup(separated[0])) 
                    return GetGroup(separated[0]).HasGroup(notSlashedPath.Substring(separated[0].Length), separator);
                return false;
            }
            else
                return HasGroup(separated[0]) && separated[0] != string.Empty;
        }

        /// <summary>
        /// A child matches only when its id equals name.GetHashCode().
        /// </summary>
        public bool HasGroup(string name)
        {
            return HasGroup(name.GetHashCode());
        }

        /// <summary>
        /// Searches direct children only.
        /// </summary>
        public bool HasGroup(int id)
        {
            
            for(int i = 0; i < groups.Length; i++)
            {
                if(id == groups[i].id)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same walk as HasGroup, but returns null when a segment is missing and returns this group
        /// for an empty path, so GetGroup("/", '/') yields the group itself.
        /// </summary>
        public SchemaGroupInfo GetGroup(string path, char separator)
        {
            string    notSlashedPath = path.Trim(separator);
            string [] separated = notSlashedPath.Split(separator);

            if(separated.Length > 1)
            {
                if(HasGroup(separated[0])) 
                    return GetGroup(separated[0]).GetGroup(notSlashedPath.Substring(separated[0].Length), separator);
                return null;
            }
            else
                return separated[0] == string.Empty ? this : GetGroup(separated[0]);
        }

        public SchemaGroupInfo GetGroup(string name)
        {
            return GetGroup(name.GetHashCode());
        }

        public SchemaGroupInfo GetGroup(int id)
        {
            for(int i = 0; i < groups.Length; i++)
            {
                if(id == groups[i].id)
                {
                    return groups[i];
                }
            }
            return null;
        }

        public SchemaGroupInfo(int id, string name, int amount, string path, string prefix, SchemaGroupInfo[] subGroups)
        {
            this.id     = id;
            this.name   = name;
            this.amount = amount;
            this.path   = path;
            this.prefix = prefix;
            groups      = subGroups;
        }

        ~SchemaGroupInfo()
        {
            for(int i = 0; i < groups.Length; i++)
            {
                groups[i] = null;
            }
        }
    }

    public enum SelectionError
    {
        NoError, GroupHasNoSchema
    }

    public enum SelectionOption
    {
        RootGroupOnly = 0,
        IncludeSubGroups
    }

    /// <summary>
    /// name is prefix plus index, path is the group's path, and specular is a random flag.
    /// </summary>
    public struct SchemaLoadInfo
    {
        public string name;
        public string path;
        public bool specular;
    }

    #endregion

    /// <summary>
    /// Only top-level nodes; nested ones are reached through each node's groups array.
    /// </summary>
    private List<SchemaGroupInfo> groups;
    private List<SchemaBindInfo> binds;
    private bool initialized = false;
    /// <summary>
    /// Gates specular in ExtractSchema; GetAllSchema always sets it to false.
    /// </summary>
    public bool SpeculareEnabled = true;

    /// <summary>
    /// Loads at once, so both resource names must resolve when the object is created.
    /// </summary>
    public SchemaBind(string confBinds, string confGroups)
    {
        Load(confBinds, confGroups);
    }

    public void Load(string confBinds, string confGroups)
    {
        if(!initialized)
        {
            // Set before parsing, so if a parse throws the object still reads as loaded, and later
            // Load calls skip.
            initialized = true;
            binds  = new List<SchemaBindInfo>();
            groups = new List<SchemaGroupInfo>();
            // ParseBind does not read the groups, so the two parses do not depend on each other's
            // results.
            ParseGroups(confGroups);
            ParseBind(confBinds);
        }
    }

    public void Unload()
    {
        if(initialized)
        {
            initialized = false;
            Dispose();
        }
    }

    /// <summary>
    /// Until Load runs again, GetSchemaBindInfo, GetSchemaGroupInfo and GetAllSchema throw on the
    /// null lists.
    /// </summary>
    private void Dispose()
    {
        binds.Clear();
        groups.Clear();
        binds  = null;
        groups = null;
    }

    ~SchemaBind()
    {
        Unload();
    }

    #region JSON Parser

    /// <summary>
    /// Each entry needs string id, action, schema and type fields and an events list; a missing key
    /// throws KeyNotFoundException and a wrong type throws InvalidCastException.
    /// </summary>
    private void ParseSchemaBind(List<object> actionBindList)
    {
        for(int i = 0, f = actionBindList.Count; i < f; i++)
        {
            SchemaBindInfo bind = new SchemaBindInfo();

            Dictionary<string, object> actionBind = (Dictionary<string, object>)actionBindList[i];

            bind.id               = ((string)actionBind["id"]).GetHashCode();
            bind.action           = ((string)actionBind["action"]).GetHashCode();
            bind.schemaType       = ((string)actionBind["schema"]).GetHashCode();
            bind.schemaLogicType  = ((string)actionBind["type"]).GetHashCode();

            List<object> events = (List<object>)actionBind["events"];

            for(int j = 0, k = events.Count; j < k; j++)
            {
                Dictionary<string, object> evnt = (Dictionary<string, object>)events[j];

                GameEvent gameEvnt = GameEventsConverter.GetEventByName((string)evnt["id"]);

                // Fallbacks of false, "0.0" and "1.0" are passed to DictionaryTool for the
                // optional fields.
                bool  endCondition = DictionaryTool.GetValueStruct<bool>(evnt, "end_condition", false);
                bool  timeSet      = DictionaryTool.GetValueStruct<bool>(evnt, "timeout_set", false);
                bool  timeMul      = DictionaryTool.GetValueStruct<bool>(evnt, "timeout_mul", false);
                // InvariantCulture makes a value such as "0.5" parse with a dot as decimal
                // separator under any system locale.
                float setVal       = System.Convert.ToSingle(DictionaryTool.GetValue(evnt, "timeout_set_val", "0.0" ), CultureInfo.InvariantCulture);
                float mulVal       = System.Convert.ToSingle(DictionaryTool.GetValue(evnt, "timeout_mul_val", "1.0" ), CultureInfo.InvariantCulture);
                
                // Each flag works on its own: it ORs the event into its mask, and a timeout value
                // is stored only when its flag is set.
                if(endCondition)
                {
                    bind.endConditionsMask |= (int)gameEvnt;
                }
                   
                if(timeSet)
                {
                    bind.setTimeoutMask |= (int)gameEvnt;
                    bind.AddTimeoutSet(gameEvnt, setVal);
                }
                    
                if(timeMul)
                {
                    bind.mulTimeoutMask |= (int)gameEvnt;
                    bind.AddTimeoutMul(gameEvnt, mulVal);
                }
            }

            binds.Add(bind);
        }
    }

    /// <summary>
    /// Turns a JSON group list into SchemaGroupInfo nodes, recursing into nested "groups". Parsing
    /// id and amount from ToString accepts them whether the JSON holds numbers or numeric strings.
    /// </summary>
    private List<SchemaGroupInfo> ParseSchemaGroup(List<object> groupList, string parentPath = "")
    {
        List<SchemaGroupInfo> parsedSchemaGroups = new List<SchemaGroupInfo>();
        for(int i = 0, f = groupList.Count; i < f; i++)
        {
            Dictionary<string, object> schemaGroup = (Dictionary<string, object>)groupList[i];

            int    id           = int.Parse(schemaGroup["id"].ToString());
            string name         = (string)schemaGroup["name"];
            int    amount       = int.Parse(schemaGroup["amount"].ToString());
            string prefix       = (string)schemaGroup["prefix"]; 
            string completePath = string.Empty;

            // Example: parent 'a/b' and name 'c' give 'a/b/c'; a top-level group's path is just
            // its name.
            if(parentPath != string.Empty)
            {
                completePath = parentPath + "/" + name;            
            }
            else
            {
                completePath = name;
            }

            List<SchemaGroupInfo> subGroups = new List<SchemaGroupInfo>();

            // "groups" is optional; without it the node gets an empty child array, which the
            // lookups and pickers loop over without a null check.
            if(schemaGroup.ContainsKey("groups"))
            {
                subGroups = ParseSchemaGroup((List<object>)schemaGroup["groups"], completePath);
            }

            SchemaGroupInfo groupInfo = new SchemaGroupInfo(id, name, amount, completePath, prefix, subGroups.ToArray());
            parsedSchemaGroups.Add(groupInfo);
        }

        return parsedSchemaGroups;
    }

    private void ParseBind(string conf)
    {
        // Resources.Load returns null for a missing asset, and reading data.text then throws.
        TextAsset data = (TextAsset)Resources.Load(conf);
        var json = (Dictionary<string, object>) Json.Deserialize(data.text);
        
        // The text was already copied out as a string, so the asset can be released before
        // parsing.
        Resources.UnloadAsset(data);
        
        ParseSchemaBind((List<object>)json["schema_binds"]);
    }

    private void ParseGroups(string conf)
    {
        TextAsset data = (TextAsset)Resources.Load(conf);
        var json = (Dictionary<string, object>) Json.Deserialize(data.text);
        
        Resources.UnloadAsset(data);

        groups = ParseSchemaGroup((List<object>)json["groups"]);
    }

    #endregion

    #region Getters

    public bool IsInitialized()
    {
        return initialized;
    }

    /// <summary>
    /// Linear search; id must be the hash code of the bind's id string, as ParseSchemaBind stores
    /// it. Returns null when nothing matches.
    /// </summary>
    public SchemaBindInfo GetSchemaBindInfo(int id)
    {
        for(int i = 0; i < binds.Count; i++)
        {
            if(binds[i].id == id)
            {
                return binds[i];
            }
        }

        return null;
    }

    /// <summary>
    /// Only top-level groups are searched; nested ones are reached through GetGroup on their
    /// parent.
    /// </summary>
    public SchemaGroupInfo GetSchemaGroupInfo(int schemaType)
    {
        int index = GetGroupIndexByID(schemaType);

        if(index != -1)
        {
            return groups[index];
        }

        return null;
    }

    #endregion

    /// <summary>
    /// Fills loadInfo with a random name from groupInfo, or, with IncludeSubGroups, from a group
    /// chosen by GetRandomGroupInfo. The index range applies only when both bounds are at least 0
    /// and maxIndexRange is below amount; otherwise any index from 0 to amount-1 is drawn. Example:
    /// prefix 'p', amount 5, range 1..3 gives 'p1', 'p2' or 'p3'. A group whose amount is 0 or less
    /// returns GroupHasNoSchema and leaves loadInfo untouched.
    /// </summary>
    public SelectionError ExtractSchema(SchemaGroupInfo groupInfo, ref SchemaLoadInfo loadInfo, SelectionOption selection = SelectionOption.RootGroupOnly, int minIndexRange = -1, int maxIndexRange = -1)
    {
        if(selection == SelectionOption.IncludeSubGroups)
        {
            SchemaGroupInfo schGroup = GetRandomGroupInfo(groupInfo, true, false, minIndexRange, maxIndexRange);
            // The second call runs as RootGroupOnly on the chosen group, so the recursion stops
            // after one step.
            return ExtractSchema(schGroup, ref loadInfo, SelectionOption.RootGroupOnly, minIndexRange, maxIndexRange);
        }
        else
        {
            if(groupInfo.amount > 0)
            {
                if(minIndexRange > -1 && maxIndexRange > -1 && maxIndexRange < groupInfo.amount)
                {
                    // Integer Random.Range excludes its upper bound, hence the +1 that makes
                    // maxIndexRange reachable.
                    int getIndex = Random.Range(minIndexRange, maxIndexRange + 1);
                    loadInfo.name       = groupInfo.prefix + getIndex.ToString();
                    // Random.Range(1, 101) yields 1..100, and 50 > r holds for 1..49, so specular
                    // comes out true 49% of the time when enabled.
                    loadInfo.specular   = 50 > Random.Range(1, 101) && SpeculareEnabled;
                    loadInfo.path       = groupInfo.path;                 
                }
                else
                {
                    int getIndex = Random.Range(0, groupInfo.amount);
                    loadInfo.name       = groupInfo.prefix + getIndex.ToString();
                    loadInfo.specular   = 50 > Random.Range(1, 101) && SpeculareEnabled;
                    loadInfo.path       = groupInfo.path;
                }

                return SelectionError.NoError;
            }
        }

        return SelectionError.GroupHasNoSchema;
    }

    /// <summary>
    /// Picks a group from rootGroup's subtree. Children are tried first, in order and with nulls
    /// allowed, and the first non-null pick from a child's subtree wins. Otherwise giveChange
    /// decides: 0 or more returns that child, -1 returns rootGroup when includeRoot is set, and -2
    /// returns null, or rootGroup when nulls are not allowed. A leaf without a range always ends at
    /// -2.
    /// </summary>
    private SchemaGroupInfo GetRandomGroupInfo(SchemaGroupInfo rootGroup, bool includeRoot, bool allowNullExtraction, int minAmount = -1, int maxAmount = -1)
    {
        SchemaGroupInfo returnGroup = null;
        int giveChange              = -2;

        if(rootGroup.groups.Length > 0)
        {
            for(int i = 0; i < rootGroup.groups.Length; i++) {
                returnGroup = GetRandomGroupInfo(rootGroup.groups[i], true, true, minAmount, maxAmount);
                if(returnGroup != null)
                    break;
            }


            // Draws from -2 to Length-1. With three children each child comes back 1 time in 5; at
            // the top level, -1 and -2 both give rootGroup, so the root comes back 2 times in 5.
            giveChange = Random.Range(-2, rootGroup.groups.Length);
        }

        // With a range, the random draw is replaced. The last child whose amount exceeds maxAmount
        // is chosen; failing that, rootGroup (-1) if its own amount exceeds maxAmount; otherwise
        // -2. This matches ExtractSchema, which applies a range only when its maximum is below
        // amount.
        if(returnGroup == null && minAmount > -1 && maxAmount > -1)
        {
            giveChange = maxAmount < rootGroup.amount ? -1 : -2;

            for(int i = 0; i < rootGroup.groups.Length; i++)
            {
                if(maxAmount < rootGroup.groups[i].amount)
                   giveChange = i;
            }
        }

        if(returnGroup != null)
        {
            return returnGroup;
        }
        else
        {
            if(giveChange >= 0)
            {
                return rootGroup.groups[giveChange];
            }
            else if(includeRoot && giveChange == -1)
            {
                return rootGroup;
            }
            else
            {
                if(allowNullExtraction)
                    return null;
                else
                    return rootGroup;
            }
        }
    }

    /// <summary>
    /// Every top-level group comes first, followed by its subgroups, depth-first.
    /// </summary>
    public List<SchemaLoadInfo> GetAllSchema()
    {
        return GetAllSchema(groups.ToArray(), SelectionOption.IncludeSubGroups);
    }

    private List<SchemaLoadInfo> GetAllSchema(SchemaGroupInfo[] groups, SchemaBind.SelectionOption selectionOption)
    {
        List<SchemaLoadInfo> schemaInfoList = new List<SchemaLoadInfo>();
        for(int i = 0; i < groups.Length; i++)
        {
            schemaInfoList.AddRange(GetAllSchema(groups[i], selectionOption));
        }
        return schemaInfoList;
    }

    /// <summary>
    /// Lists indices 0 to amount-1 in order, then subgroup entries when IncludeSubGroups is set;
    /// e.g. prefix 'p' and amount 3 give 'p0', 'p1', 'p2'.
    /// </summary>
    public List<SchemaLoadInfo> GetAllSchema(SchemaGroupInfo groupInfo, SelectionOption selectionOption)
    {
        List<SchemaLoadInfo> schemaInfoList = new List<SchemaLoadInfo>();
        for(int i = 0; i < groupInfo.amount; i++)
        {
            SchemaLoadInfo loadInfo = new SchemaLoadInfo();
            loadInfo.name       = groupInfo.prefix + i.ToString();
            loadInfo.specular   = false;
            loadInfo.path       = groupInfo.path;
            schemaInfoList.Add(loadInfo);
        }

        if(groupInfo.groups.Length > 0 && selectionOption == SelectionOption.IncludeSubGroups)
        {
            List<SchemaLoadInfo> subInfo = GetAllSchema(groupInfo.groups, SelectionOption.IncludeSubGroups);
            schemaInfoList.AddRange(subInfo);
        }

        return schemaInfoList;
    }

    /// <summary>
    /// Position in the top-level list, or -1 when no group has this id.
    /// </summary>
    private int GetGroupIndexByID(int id)
    {
        for(int i = 0; i < groups.Count; i++)
        {
            if(groups[i].id == id)
            {
                return i;
            }
        }

        return -1;
    }
}
