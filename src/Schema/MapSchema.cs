/*
 * Loads map schemas, either JSON text assets from Resources or prebuilt SchemaReference objects,
 * into lists of areas that each hold placement and spawn settings plus the entities to place.
 * SchemaController keeps one Property per schema name, and each Property reads bounding-box
 * metadata and then walks the instance list. It keeps only entries whose script name hashes to one
 * of the requested ids, builds each through the static Area factory registry, and fills it with
 * SetArea. An area type can be created only after it has added a factory to Area.Register, which
 * GenericArea does in its static constructor. Area and Property clone their lists through copy
 * constructors and release them in Dispose, where a flag turns repeat calls into no-ops.
 */
using System;
using System.Collections.Generic;
using MiniJSON;
using UnityEngine;

namespace Schema
{
    #region Area Schema Class
    /// <summary>
    /// Holds one area's placement, spawn limits and entity list; subclasses fill it in SetArea and
    /// are built by integer id through the static Register and Create pair.
    /// </summary>
    public class Area : IDisposable, ICloneable
    {
        #region Data member
        protected string tagBagId = string.Empty;
        protected string name = string.Empty;
        protected float size = 0;
        protected Color color = Color.white;
        protected int percentage = 0;
        protected int minSpawnCount = 0;
        protected int maxSpawnCount = 0;
        protected Vector3 position = Vector3.zero;
        protected Vector3 rotation = Vector3.zero;
        protected Vector3 forward = Vector3.zero;
        /// <summary>
        /// Axis locks are stored as ints; GenericArea.SetArea writes only 1 or 0, and the bLockOn
        /// properties treat exactly 1 as locked.
        /// </summary>
        protected int lockOnX = 0;
        protected int lockOnY = 0;
        protected int lockOnZ = 0;
        protected bool entitiesUseScale = false;
        /// <summary>
        /// Stays null until a subclass assigns it; the parameterless constructors here never create
        /// it.
        /// </summary>
        protected List<Entity> entityList;
        /// <summary>
        /// Nothing in this class adds to it; it is null by default, and a copy gets a new list
        /// holding the same behaviour references.
        /// </summary>
        protected List<SchemaBehaviour> behaviourListIns;
        protected bool useParentTransform = false;
        /// <summary>
        /// Written only through SetParentTransform, which Property calls before SetArea.
        /// </summary>
        protected string tagBagParentId = string.Empty;
        protected int areaTagId = 0;
        /// <summary>
        /// Used as an index into SchemaArea.lookAtTag by the LookAtTag property;
        /// GenericArea.SetArea does not set it, so it stays 0 there.
        /// </summary>
        protected int lookAtTagId = 0;
        #endregion

        #region Constructor & destructor
        /// <summary>
        /// Resets fields to the same values as their initializers; entityList is not assigned, so
        /// it remains null.
        /// </summary>
        public Area()
        {
            this.tagBagId = string.Empty;
            this.name = string.Empty;
            this.size = 0.0f;
            this.color = Color.white;
            this.percentage = 0;
            this.minSpawnCount = 0;
            this.maxSpawnCount = 0;
            this.position = Vector3.zero;
            this.rotation = Vector3.zero;
            this.forward = Vector3.zero;
            this.lockOnX = 0;
            this.lockOnY = 0;
            this.lockOnZ = 0;
            this.entitiesUseScale = false;
            this.useParentTransform = false;
            this.tagBagParentId = string.Empty;
            this.areaTagId = 0;
            this.lookAtTagId = 0;

            this.behaviourListIns = null;
        }

        /// <summary>
        /// Entities are deep-cloned through Entity.Clone, but behaviours are copied by reference
        /// into a new list. The source's entityList must be non-null, or reading its Count throws
        /// NullReferenceException.
        /// </summary>
        public Area(Area copy)
        {
            this.tagBagId = copy.tagBagId;
            this.name = copy.name;
            this.size = copy.size;
            this.color = copy.color;
            this.percentage = copy.percentage;
            this.minSpawnCount = copy.minSpawnCount;
            this.maxSpawnCount = copy.maxSpawnCount;
            this.position = copy.position;
            this.rotation = copy.rotation;
            this.forward = copy.forward;
            this.lockOnX = copy.lockOnX;
            this.lockOnY = copy.lockOnY;
            this.lockOnZ = copy.lockOnZ;
            this.areaTagId = copy.areaTagId;
            this.lookAtTagId = copy.lookAtTagId;
            this.entitiesUseScale = copy.entitiesUseScale;
            this.useParentTransform = copy.useParentTransform;
            this.tagBagParentId = copy.tagBagParentId;

            this.entityList = new List<Entity>(copy.entityList.Count);
            for (int i = 0; i < copy.entityList.Count; ++i)
            {
                this.entityList.Add((Entity)copy.entityList[i].Clone());
            }

            // A null behaviour list in the source stays null in the copy.
            if (copy.behaviourListIns != null)
            {
                this.behaviourListIns = new List<SchemaBehaviour>(copy.behaviourListIns.Count);
                for (int i = 0; i < copy.behaviourListIns.Count; ++i)
                {
                    this.behaviourListIns.Add(copy.behaviourListIns[i]);
                }
            }

        }
        #endregion

        /// <summary>
        /// Set once the first Dispose call finishes, so later calls skip all clearing.
        /// </summary>
        private bool disposed = false;
        /// <summary>
        /// Will Dispose any class
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This protected version From Dispose pattern
        /// see MSDN article in http://msdn.microsoft.com/en-us/library/fs2xkftw.aspx
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only call Dispose from your code.
            if (!this.disposed)
            {
                // Dispose() passes true; a subclass calling with false skips the managed cleanup
                // but is still marked disposed.
                if (disposing)
                {
                    // Any managed objects are going to go
                    this.tagBagId = null;
                    this.name = null;
                    this.tagBagParentId = null;
                    // Entries are nulled and the list is cleared before the reference is dropped,
                    // so any outside holder of this list sees it empty, and EntityList returns
                    // null afterwards.
                    if (this.entityList != null)
                    {
                        for (int i = 0; i < this.entityList.Count; ++i)
                        {
                            this.entityList[i] = null;
                        }
                        this.entityList.Clear();
                    }

                    // Behaviour slots are nulled but the list is not cleared, so an outside holder
                    // sees the same Count with null elements.
                    if (this.behaviourListIns != null)
                    {
                        for (int i = 0; i < this.behaviourListIns.Count; ++i)
                        {
                            this.behaviourListIns[i] = null;
                        }
                    }

                    this.behaviourListIns = null;
                    this.entityList = null;
                }

                // We are now Disposed
                this.disposed = true;
            }
        }

        /// <summary>
        /// Builds through the Area copy constructor, so cloning a GenericArea yields a plain Area
        /// carrying the same data.
        /// </summary>
        public virtual object Clone()
        {
            Area copy = new Area(this);
            return copy;
        }
        #region Accessor

        public string TagBagID
        {
            get
            {
                return this.tagBagId;
            }
        }
        public string Name
        {
            get
            {
                return this.name;
            }
        }
        public float Size
        {
            get
            {
                return this.size;
            }
        }
        public Color Color
        {
            get
            {
                return this.color;
            }
        }
        public int Percentage
        {
            get
            {
                return this.percentage;
            }
        }
        public int MinSpawnCount
        {
            get
            {
                return this.minSpawnCount;
            }
        }

        public int AreaTagId
        {
            get
            {
                return this.areaTagId;
            }
        }
        /// <summary>
        /// lookAtTagId must be a valid index into SchemaArea.lookAtTag, or the lookup throws.
        /// </summary>
        public string LookAtTag
        {
            get
            {
                return SchemaArea.lookAtTag[this.lookAtTagId];
            }
        }
        public int LookAtTagId
        {
            get
            {
                return this.lookAtTagId;
            }
        }
        public int MaxSpawnCount
        {
            get
            {
                return this.maxSpawnCount;
            }
        }
        public Vector3 Position
        {
            get
            {
                return this.position;
            }
        }
        public Vector3 Rotation
        {
            get
            {
                return this.rotation;
            }
        }
        public Vector3 Forward
        {
            get
            {
                return this.forward;
            }
        }
        public int LockOnX
        {
            get
            {
                return this.lockOnX;
            }
        }
        public int LockOnY
        {
            get
            {
                return this.lockOnY;
            }
        }
        public int LockOnZ
        {
            get
            {
                return this.lockOnZ;
            }
        }

        /// <summary>
        /// True only when the stored value is exactly 1; a value of 2 or -1 reads as unlocked.
        /// </summary>
        public bool bLockOnX
        {
            get
            {
                return (this.lockOnX == 1) ? true : false;
            }
        }
        public bool bLockOnY
        {
            get
            {
                return (this.lockOnY == 1) ? true : false;
            }
        }
        public bool bLockOnZ
        {
            get
            {
                return (this.lockOnZ == 1) ? true : false;
            }
        }

        public List<SchemaBehaviour> BehaviourListIns
        {
            get
            {
                return this.behaviourListIns;
            }
        }

        public List<Entity> EntityList
        {
            get
            {
                return this.entityList;
            }
        }
        public bool UseParentTransform
        {
            get
            {
                return this.useParentTransform;
            }
        }

        public string TagBagTransformParentId
        {
            get
            {
                return this.tagBagParentId;
            }
        }

        public bool EntitiesUseScale
        {
            get
            {
                return this.entitiesUseScale;
            }
        }
        /// <summary>
        /// Passes straight to the list, so an index outside 0..Count-1 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        public Entity this[int indexer]
        {
            get
            {
                return this.entityList[indexer];
            }
        }

        /// <summary>
        /// Property calls this before SetArea, so the area takes the schema-wide parent settings;
        /// GenericArea.SetArea leaves both fields untouched.
        /// </summary>
        public void SetParentTransform(bool useParentTransform, string tagBagParentTransformId)
        {
            this.useParentTransform = useParentTransform;
            this.tagBagParentId = tagBagParentTransformId;
        }
        #endregion

        #region Initialize
        /// <summary>
        /// Empty in the base; subclasses override it to read their fields from one deserialized
        /// instance entry.
        /// </summary>
        public virtual void SetArea(Dictionary<string, object> json)
        {
            
        }

        /// <summary>
        /// Empty in the base. GenericArea does not override this overload, so an area built on the
        /// reference path keeps its constructor defaults plus the parent settings.
        /// </summary>
        public virtual void SetArea(SchemaReference.AreaReference areaRef)
        {

        }

        #endregion

        /// <summary>
        /// Factory signature stored in the registry; each call should return a fresh, unfilled
        /// area.
        /// </summary>
        public delegate Area CreateSchemaDefine();

        /// <summary>
        /// Shared by every Area type; Property.SetSchema uses the script name's hash code as the
        /// key.
        /// </summary>
        static Dictionary<int, CreateSchemaDefine> register = new Dictionary<int, CreateSchemaDefine>();

        public static Dictionary<int, CreateSchemaDefine> Register
        {
            get
            {
                return register;
            }
        }

        /// <summary>
        /// An unregistered id throws KeyNotFoundException. GenericArea's entry exists only after
        /// its static constructor has run, which happens on first use of any of its static members,
        /// such as SchemaID, or when the first instance is created.
        /// </summary>
        public static Area Create(int id)
        {
            return register[id]();
        }
    }
    #endregion

    #region Schema Controller
    public class SchemaController
    {
        /// <summary>
        /// One Property per schema name; the name given when loading is the only key.
        /// </summary>
        Dictionary<string, Property> schemaLoader;

        public SchemaController()
        {
            this.schemaLoader = new Dictionary<string, Property>();
        }

        /// <summary>
        /// The Property loads its schema right away inside its constructor; reusing a name already
        /// loaded throws ArgumentException from Dictionary.Add.
        /// </summary>
        public void LoadSchema(string schemaName, string schemaPath, params int[] areaSchemaId)
        {
            this.schemaLoader.Add(schemaName, new Property(schemaName, schemaPath, areaSchemaId));
        }

        public void LoadSchema(string schemaName, SchemaReference schemaRef, params int[] areaSchemaId)
        {
            this.schemaLoader.Add(schemaName, new Property(schemaName, schemaRef, areaSchemaId));
        }

        /// <summary>
        /// Disposes before removing, so the areas and text asset are released first; an unknown
        /// name throws KeyNotFoundException and nothing is removed.
        /// </summary>
        public void UnloadSchema(string schemaName)
        {
            this.schemaLoader[schemaName].Dispose();
            this.schemaLoader.Remove(schemaName);
        }

        public Property Property(string schemaName)
        {
            return this.schemaLoader[schemaName];
        }
        /// <summary>
        /// An unknown schema name throws, while an unknown area name returns null from Property's
        /// string indexer.
        /// </summary>
        public Area Area(string schemaName, string areaName)
        {
            return this.schemaLoader[schemaName][areaName];
        }
    }
    #endregion

    #region Data Area Schema Class
    
    /// <summary>
    /// One spawn entry: an id plus world and local transforms, taken from JSON or from a
    /// SpawnedObjectRef.
    /// </summary>
    public class Entity : ICloneable
    {
        string tagBagId = string.Empty;
        Vector3 position = Vector3.zero;
        Vector3 rotation = Vector3.zero;
        Vector3 forward = Vector3.zero;
        /// <summary>
        /// Defaults to zero; the id-only constructor leaves every vector zero, including scale.
        /// </summary>
        Vector3 scale = Vector3.zero;
        Vector3 localPosition = Vector3.zero;
        Vector3 localRotation = Vector3.zero;

        public Entity(string tagBagId)
        {
            this.tagBagId = tagBagId;
        }

        public Entity(Entity copy)
        {
            this.tagBagId = copy.tagBagId;
            this.position = copy.position;
            this.rotation = copy.rotation;
            this.forward = copy.forward;
            this.scale = copy.scale;
            this.localPosition = copy.localPosition;
            this.localRotation = copy.localRotation;
        }

        /// <summary>
        /// TagBagID, Position, Rotation and Scale are required, and a missing one throws
        /// KeyNotFoundException. Forward, LocalPosition and LocalRotation are optional. Each Parse
        /// is called on a field's current value, and its result replaces that field.
        /// </summary>
        public Entity(Dictionary<string, object> json)
        {
            this.tagBagId = json[SchemaConstants.TagBagID].ToString();
            this.position = position.Parse(json[SchemaConstants.Position].ToString());
            this.rotation = rotation.Parse(json[SchemaConstants.Rotation].ToString());

            if (json.ContainsKey(SchemaConstants.Forward))
            {
                this.forward = forward.Parse(json[SchemaConstants.Forward].ToString());
            }
            else
            {
                // With no stored forward, the Euler rotation is applied to the unit forward axis;
                // for example, rotation (0, 90, 0) gives forward (1, 0, 0).
                this.forward = Quaternion.Euler(rotation) * Vector3.forward;
            }

            // Absent local values stay at Vector3.zero.
            if (json.ContainsKey(SchemaConstants.LocalPosition))
            {
                this.localPosition = position.Parse(json[SchemaConstants.LocalPosition].ToString());
            }

            if (json.ContainsKey(SchemaConstants.LocalRotation))
            {
                this.localRotation = rotation.Parse(json[SchemaConstants.LocalRotation].ToString());
            }


            this.scale = scale.Parse(json[SchemaConstants.Scale].ToString());
        }

        /// <summary>
        /// Builds the same data from a reference object. The local rotation quaternion is turned
        /// into Euler degrees, so it is stored in the same form as on the JSON path.
        /// </summary>
        public Entity(SchemaReference.SpawnedObjectRef objectRef)
        {
            this.tagBagId = objectRef.id;
            this.position = objectRef.position;
            this.rotation = objectRef.rotation;

            // A zero forward counts as not set, so a stored zero vector is replaced by the
            // rotation-derived direction.
            if (objectRef.forward != Vector3.zero)
            {
                this.forward = objectRef.forward;
            }
            else
            {
                this.forward = Quaternion.Euler(rotation) * Vector3.forward;
            }

            this.localPosition = objectRef.localPosition;
            this.localRotation = objectRef.localRotation.eulerAngles;

            this.scale = objectRef.localScale;
        }

        public string TagBagID
        {
            get { return this.tagBagId; }
        }
        public Vector3 Position
        {
            get { return this.position; }
        }
        public Vector3 Rotation
        {
            get { return this.rotation; }
        }
        public Vector3 Forward
        {
            get { return this.forward; }
        }
        public Vector3 Scale
        {
            get { return this.scale; }
        }
        public Vector3 LocalPosition
        {
            get
            {
                return this.localPosition;
            }
        }
        public Vector3 LocalRotation
        {
            get
            {
                return this.localRotation;
            }
        }



        /// <summary>
        /// The copy constructor copies every field, and all of them are value types or strings.
        /// </summary>
        public virtual object Clone()
        {
            Entity copy = new Entity(this);
            return copy;
        }
    }

    /// <summary>
    /// The concrete area type that reads the JSON instance layout; it registers its own factory
    /// when the type is first initialized.
    /// </summary>
    public class GenericArea : Area
    {
        /// <summary>
        /// Used by the registered factory; entityList stays null until SetArea runs, which Property
        /// does right after Create.
        /// </summary>
        public GenericArea()
        {

        }
        /// <summary>
        /// Starts with an empty entity list; every other field keeps its default.
        /// </summary>
        public GenericArea(string name, string tagBagId)
        {
            this.name = name;
            this.tagBagId = tagBagId;
            this.entityList = new List<Entity>();
        }

        /// <summary>
        /// Fills every field from one instance dictionary, using the same rules as SetArea.
        /// </summary>
        public GenericArea(Dictionary<string, object> json)
        {
            SetArea(json);
        }

        static int schemaId;
        /// <summary>
        /// Runs once per application domain. Register.Add throws ArgumentException if another type
        /// already took the same id.
        /// </summary>
        static GenericArea()
        {
            schemaId = SchemaArea.AtomicScriptID;
            Area.Register.Add(schemaId, Create);
        }

        public static int SchemaID
        {
            get
            {
                return schemaId;
            }
        }
        private static Area Create()
        {
            return new GenericArea();
        }

        /// <summary>
        /// Reads every key except UpdateForward as required. Numbers go through ToString and are
        /// parsed again, so int fields accept only whole-number text: a value of 3.5 throws
        /// FormatException, and one beyond the int range throws OverflowException.
        /// </summary>
        public override void  SetArea(Dictionary<string, object> json)
        {
            this.name = json[SchemaConstants.AreaName].ToString();
            this.tagBagId = json[SchemaConstants.TagBagID].ToString();
            this.size = float.Parse(json[SchemaConstants.AreaSize].ToString());
            this.color = color.Parse(json[SchemaConstants.AreaColor].ToString());
            this.percentage = int.Parse(json[SchemaConstants.SpawnPercentage].ToString());
            this.minSpawnCount = int.Parse(json[SchemaConstants.MinSpawnNumber].ToString());
            this.maxSpawnCount = int.Parse(json[SchemaConstants.MaxSpawnNumber].ToString());

            this.position = position.Parse(json[SchemaConstants.UpdatePosition].ToString());
            this.rotation = rotation.Parse(json[SchemaConstants.UpdateRotation].ToString());
            this.areaTagId = int.Parse(json[SchemaConstants.AreaTagId].ToString());

            // Without UpdateForward, the forward direction comes from the rotation, as in Entity.
            if (json.ContainsKey(SchemaConstants.UpdateForward))
            {
                this.forward = forward.Parse(json[SchemaConstants.UpdateForward].ToString());
            }
            else
            {
                this.forward = Quaternion.Euler(rotation) * Vector3.forward;
            }

            // bool.Parse accepts "True" or "False" in any case, which is what a boxed bool's
            // ToString produces; any other text throws FormatException.
            this.lockOnX = (bool.Parse(json[SchemaConstants.LockPosAxeX].ToString())) ? 1 :0;
            this.lockOnY = (bool.Parse(json[SchemaConstants.LockPosAxeY].ToString())) ? 1 :0;
            this.lockOnZ = (bool.Parse(json[SchemaConstants.LockPosAxeZ].ToString())) ? 1 :0;

            // A new list replaces any earlier one, so a second SetArea call discards the previous
            // entities; an empty spawn list gives an empty entity list.
            this.entityList = new List<Entity>();
            // A missing key throws KeyNotFoundException, and a non-array value throws
            // InvalidCastException; each element must itself be a JSON object.
            List<object> spawnList = (List<object>)json[SchemaConstants.SpawnList];
            for (int i = 0; i < spawnList.Count; ++i)
            {
                Entity entity = new Entity((Dictionary<string, object>)spawnList[i]);
                this.entityList.Add(entity);
            }
        }
    }

    /// <summary>
    /// One loaded schema: its bounding box, its parent-transform settings and the areas kept after
    /// filtering by script id.
    /// </summary>
    public class Property : IDisposable, ICloneable
    {
        #region Members
        private bool disposed = false;
        /// <summary>
        /// Kept so Dispose can unload it; stays null on the reference path or when the resource is
        /// not found.
        /// </summary>
        private TextAsset schemaJsonDeserialized;
        /// <summary>
        /// Null if the resource was not found or the reference was null, and then the indexers,
        /// AreaListName and Dispose would throw NullReferenceException.
        /// </summary>
        private List<Area> defineAreaList;
        private Vector3 aabbCenter = Vector3.zero;
        /// <summary>
        /// Half-size of the box; CalculatedAABB doubles it.
        /// </summary>
        private Vector3 aabbExtend = Vector3.zero;
        private bool useParentTransform = false;
        private string tagBagParentId = string.Empty;
        #endregion

        #region Constructor & Deconstructor
        public Property(string schemaFilename, string schemaPath, params int[] areaSchemaId)
        {
            SetSchema(schemaFilename, schemaPath, areaSchemaId);
        }

        public Property(string schemaFilename, SchemaReference schemaRef, params int[] areaSchemaId)
        {
            SetSchema(schemaFilename, schemaRef, areaSchemaId);
        }
        /// <summary>
        /// The copy holds the same TextAsset reference as the source, so disposing either one
        /// unloads that asset for both. Areas are cloned through Area.Clone, which gives plain Area
        /// instances.
        /// </summary>
        public Property(Property copy)
        {
            this.schemaJsonDeserialized = copy.schemaJsonDeserialized;
            this.aabbCenter = copy.aabbCenter;
            this.aabbExtend = copy.aabbExtend;
            this.useParentTransform = copy.useParentTransform;
            this.tagBagParentId = copy.tagBagParentId;

            this.defineAreaList = new List<Area>(copy.defineAreaList.Count);
            for (int i = 0; i < copy.defineAreaList.Count; ++i)
            {
                this.defineAreaList.Add((Area)copy.defineAreaList[i].Clone());
            }
        }

        #endregion

        #region Accessor

        public Vector3 CenterAABB
        {
            get
            {
                return this.aabbCenter;
            }
        }
        public Vector3 ExtendAABB
        {
            get
            {
                return this.aabbExtend;
            }
        }
        public Bounds CalculatedAABB
        {
            get
            {
                // Bounds takes a size, not an extents value, so aabbExtend is doubled to give the
                // full size.
                return new Bounds(this.aabbCenter, this.aabbExtend * 2f);
            }
        }
        /// <summary>
        /// Returns the live list, so callers' edits change this Property.
        /// </summary>
        public List<Area> AreaList
        {
            get
            {
                return this.defineAreaList;
            }
        }
        public bool UseParentTransform
        {
            get
            {
                return this.useParentTransform;
            }
        }

        public string TagBagTransformParentId
        {
            get
            {
                return this.tagBagParentId;
            }
        }


        public virtual object Clone()
        {
            Property copy = new Property(this);
            return copy;
        }

        #endregion

        #region De-Constructor
        /// <summary>
        /// Will Dispose any class
        /// </summary>
        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// This protected version From Dispose pattern
        /// see MSDN article in http://msdn.microsoft.com/en-us/library/fs2xkftw.aspx
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Only call Dispose from your code.
            if (!this.disposed)
            {
                // Each area is disposed before its slot is nulled, and then the text asset is
                // handed back to Resources.
                if (disposing)
                {
                    // Any managed objects are going to go
                    for (int i = 0; i < this.defineAreaList.Count; ++i)
                    {
                        this.defineAreaList[i].Dispose();
                        this.defineAreaList[i] = null;
                    }
                    this.defineAreaList.Clear();

                    this.defineAreaList = null;

                    // Destroy the reference
                    Resources.UnloadAsset(this.schemaJsonDeserialized);
                    this.schemaJsonDeserialized = null;
                }

                // We are now Disposed
                this.disposed = true;
            }
        }
        #endregion

        #region Indexer
        public Area this[int indexer]
        {
            get
            {
                return this.defineAreaList[indexer];
            }
        }
        /// <summary>
        /// Linear search that returns the first area with a matching name, so with duplicate names
        /// the later ones are unreachable here; returns null when none match.
        /// </summary>
        public Area this[string name]
        {
            get
            {
                for (int i = 0; i < this.defineAreaList.Count; ++i)
                {
                    if (this.defineAreaList[i].Name == name)
                    {
                        return this.defineAreaList[i];
                    }

                }

                return null;
            }
        }
        #endregion

        #region Property
        /// <summary>
        /// Names come out in list order; an empty list gives an empty array.
        /// </summary>
        public string[] AreaListName
        {
            get
            {
                string[] names = new string[this.defineAreaList.Count];
                for (int i = 0; i < this.defineAreaList.Count; ++i)
                {
                    names[i] = this.defineAreaList[i].Name;
                }

                return names;
            }
        }
        #endregion


        #region Setter
        /// <summary>
        /// The resource path is "Schema/" + path + "/" + file; for example, path "Levels" and file
        /// "Cave" load "Schema/Levels/Cave". If no text asset is found, nothing is set and the area
        /// list keeps its previous value.
        /// </summary>
        public void SetSchema(string schemaFilename, string schemaPath, params int[] areaSchemaId)
        {
            List<int> schemaCreatorId = new List<int>(areaSchemaId);
            char folderSeperator = '/';
            string schemaFullPath = "Schema" + folderSeperator + schemaPath + folderSeperator + schemaFilename;
            
            this.schemaJsonDeserialized = Resources.Load(schemaFullPath, typeof(TextAsset)) as TextAsset;
            if (this.schemaJsonDeserialized != null)
            {
                //Deserialized the json file
                Dictionary<string, object> jsonDict = Json.Deserialize(this.schemaJsonDeserialized.text) as Dictionary<string, object>;

                //The AABB Metadata
                Dictionary<string, object> schemaAABBMetadata = (Dictionary<string, object>)jsonDict[SchemaConstants.Metadata];

                //The Schema
                Dictionary<string, object> schemaData = (Dictionary<string, object>)jsonDict[SchemaConstants.Schema];

                // The Metadata object must have the AABB center and extend keys; UseParent and the
                // parent id are optional and otherwise keep their defaults.
                this.aabbCenter = this.aabbCenter.Parse(schemaAABBMetadata[SchemaConstants.AABBCenter].ToString());
                this.aabbExtend = this.aabbExtend.Parse(schemaAABBMetadata[SchemaConstants.AABBExtend].ToString());

                if(schemaAABBMetadata.ContainsKey(SchemaConstants.UseParent))
                    this.useParentTransform = bool.Parse(schemaAABBMetadata[SchemaConstants.UseParent].ToString());

                if(schemaAABBMetadata.ContainsKey(SchemaConstants.ParentTranformId))
                    this.tagBagParentId = schemaAABBMetadata[SchemaConstants.ParentTranformId].ToString();

                // Capacity matches the instance count, but entries that fail the filter are
                // skipped, so the list may end up shorter.
                List<object> schemaList = (List<object>)schemaData[SchemaConstants.Instances];
                this.defineAreaList = new List<Area>(schemaList.Count);
                for (int i = 0; i < schemaList.Count; ++i)
                {
                    Dictionary<string, object> areaData = (Dictionary<string, object>)schemaList[i];
                    string areaType = areaData[SchemaConstants.ScriptName].ToString();

                    //Filter for required schema scripted based on areaSchemaId
                    if (schemaCreatorId.Contains(areaType.GetHashCode()))
                    {
                        // The script name's hash must equal one of the ids passed in, and it is
                        // also the Register key; a requested hash with no registered factory
                        // throws from Create. A second call replaces the list without disposing
                        // the areas already loaded.
                        Area area = Area.Create(areaType.GetHashCode());
                        // Parent settings go in before SetArea, so they are in place while the
                        // area reads its own data.
                        area.SetParentTransform(this.useParentTransform, this.tagBagParentId);
                        area.SetArea(areaData);
                        this.defineAreaList.Add(area);
                    }
                }
            }
        }

        /// <summary>
        /// The reference path reads the same values from typed fields, and the box extents keep the
        /// half-size meaning. A null reference leaves everything unset.
        /// </summary>
        public void SetSchema(string schemaFilename, SchemaReference schemaRef, params int[] areaSchemaId)
        {
            List<int> schemaCreatorId = new List<int>(areaSchemaId);
            
            if (schemaRef != null)
            {
                this.aabbCenter = schemaRef.aabb.center;
                this.aabbExtend = schemaRef.aabb.extents;
                this.useParentTransform = schemaRef.useParent;
                this.tagBagParentId = schemaRef.tagParentId;
                List<SchemaReference.AreaReference> schemaList = schemaRef.dataAreaList;
                this.defineAreaList = new List<Area>(schemaList.Count);
                for (int i = 0; i < schemaList.Count; ++i)
                {
                    SchemaReference.AreaReference areaData = schemaList[i];
                    string areaType = areaData.scriptName;

                    //Filter for required schema scripted based on areaSchemaId
                    if (schemaCreatorId.Contains(areaType.GetHashCode()))
                    {
                        // Uses the same hash filter and registry lookup as the JSON path.
                        Area area = Area.Create(areaType.GetHashCode());
                        area.SetParentTransform(this.useParentTransform, this.tagBagParentId);
                        area.SetArea(areaData);
                        this.defineAreaList.Add(area);
                    }
                }
            }
        }
        #endregion

    }
    #endregion
}
