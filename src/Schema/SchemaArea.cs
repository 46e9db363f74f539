/*
 * A ScriptableObject that describes one spawn area. It picks a prefab from a TagBag, scatters
 * copies at random points around its position, and reports each step to its list of
 * SchemaBehaviour objects. OnSpawnObjects calls SpawnObject, which creates the prefab and passes
 * it to TagBagInstantiate. That method replaces, level by level, any instance that carries its own
 * TagBag with that bag's entries, until only objects without a bag are left. Those objects are
 * tracked in objSpawnedList and registered in the static dictObjectsBehaviours, which every area
 * shares. SetTagBag must run before spawning or Load, and SetQuadTree before spawning if spatial
 * indexing is wanted. Save writes settings, behaviours and spawned transforms into a
 * SchemaReference.AreaReference, and Load reads settings and behaviours back.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using QuadTree;

namespace Schema
{
    [Serializable]
    public class SchemaArea : ScriptableObject, IEditableArea
    {
        /// <summary>
        /// Shared by every SchemaArea instance. It maps the hash code of an area's name to every
        /// object spawned under that name, is filled by AddObjectToDictionary, and is handed whole
        /// to each behaviour by OnExecuteBehaviour. Areas with the same name therefore add to one
        /// list.
        /// </summary>
        public static Dictionary<int, List<GameObject>> dictObjectsBehaviours = new Dictionary<int, List<GameObject>>();

        /// <summary>
        /// Tag names indexed by lookAtTagId. SpawnObject finds a scene object with the chosen tag
        /// and turns new instances toward it. Entry 0 is "Nothing".
        /// </summary>
        public static string[] lookAtTag = new string[]
        {
            "Nothing",
            "Ball",
            "Goalkeeper",
            "Player"
        };

        private static string gScriptName = "BaseSchemaArea";
        /// <summary>
        /// Static initialisers run in textual order, so gScriptName is already set when its hash is
        /// taken here, once per class load.
        /// </summary>
        private static int gScriptId = gScriptName.GetHashCode();

        #region Behaviour

        /// <summary>
        /// Each Behaviour_ helper below forwards one event to every entry of behaviours in list
        /// order, and does nothing when the list is null. This one hands the owning schema to each
        /// behaviour; SetDataInternal calls it after all copying is done.
        /// </summary>
        private void Behaviour_Add(SchemaArea schema)
        {
            if(behaviours != null)
            {
                for (int i = 0; i < behaviours.Count; i = i + 1)
                {
                    behaviours[i].Add(schema);
                }
            }   
        }

        /// <summary>
        /// Called with a container object that carries its own TagBag, after its entries have been
        /// created and just before the container is destroyed.
        /// </summary>
        private void Behaviour_SpawnEntity(UnityEngine.Object obj)
        {
            if(behaviours != null)
            {
                for (int i = 0; i < behaviours.Count; i = i + 1)
                {
                    behaviours[i].Execute(obj);
                }
            }    
        }

        /// <summary>
        /// Passes the shared static dictionary, so each behaviour sees the objects of every area,
        /// not only this one.
        /// </summary>
        private void Behaviour_Spawn(Dictionary<int, List<GameObject>> dictObjects)
        {
            if(behaviours != null)
            {
                for (int i = 0; i < behaviours.Count; i = i + 1)
                {
                    behaviours[i].Execute(dictObjects);
                }
            }
        }

        /// <summary>
        /// Called by RemoveObject for a single tracked object, before it leaves the quadtree and is
        /// destroyed.
        /// </summary>
        private void Behaviour_DestroyEntity(UnityEngine.Object obj)
        {
            if (behaviours != null)
            {
                for (int i = 0; i < behaviours.Count; i = i + 1)
                {
                    behaviours[i].Destroy(obj);
                }
            }
        }

        /// <summary>
        /// Called at the end of every RemoveObject call, whether or not the object was found.
        /// </summary>
        private void Behaviour_Destroy()
        {
            if (behaviours != null)
            {
                for (int i = 0; i < behaviours.Count; i = i + 1)
                {
                    behaviours[i].Destroy();
                }
            }
        }

        private void Behaviour_Remove()
        {
            if (behaviours != null)
            {
                for (int i = 0; i < behaviours.Count; i = i + 1)
                {
                    behaviours[i].Remove();
                }
            }
        }

        /// <summary>
        /// Runs after Load has replaced the behaviour list, so the restored behaviours are the ones
        /// notified.
        /// </summary>
        private void Behaviour_Load(SchemaArea schema, SchemaReference.AreaReference area)
        {
            if (behaviours != null)
            {
                for (int i = 0; i < behaviours.Count; i = i + 1)
                {
                    behaviours[i].Load(schema, area);
                }
            }
        }

        private void Behaviour_LoadObjects(List<UnityEngine.Object> objects)
        {
            if (behaviours != null)
            {
                for (int i = 0; i < behaviours.Count; i = i + 1)
                {
                    behaviours[i].LoadObjects(objects);
                }
            }
        }

        /// <summary>
        /// Runs last in Save, when area already holds every setting and the spawn list.
        /// </summary>
        private void Behaviour_Save(SchemaArea schema, SchemaReference.AreaReference area)
        {
            if (behaviours != null)
            {
                for (int i = 0; i < behaviours.Count; i = i + 1)
                {
                    behaviours[i].Save(schema, area);
                }
            }
        }

        /// <summary>
        /// Event listeners for this area. The constructor creates an empty list, SetDataInternal
        /// takes the source area's list object, and Load clears and refills it in place.
        /// </summary>
        [SerializeField]
        protected List<SchemaBehaviour> behaviours;

        #endregion

        #region Pre Spawn Area Edit Execution

        [SerializeField]
        protected bool editPosition;

        [SerializeField]
        protected bool editRotation;

        [SerializeField]
        protected bool editScale;

        [SerializeField]
        protected UnityEngine.Vector3 updatePosition;

        [SerializeField]
        protected UnityEngine.Vector3 updateRotation;

        /// <summary>
        /// When an axis lock is set, GetRandomUnitPoint places that axis exactly at position
        /// instead of scattering it.
        /// </summary>
        [SerializeField]
        protected bool lockPosAxeX = false;

        [SerializeField]
        protected bool lockPosAxeY = false;

        [SerializeField]
        protected bool lockPosAxeZ = false;

        [SerializeField]
        protected bool showForward = false;

        #endregion

        #region Properties

        /// <summary>
        /// Edit position flag
        /// </summary>
        public bool EditPosition
        {
            get
            {
                return editPosition;
            }
            set
            {
                editPosition = value;
            }
        }

        /// <summary>
        /// Edit rotation flag
        /// </summary>
        public bool EditRotation
        {
            get
            {
                return editRotation;
            }
            set
            {
                editRotation = value;
            }
        }

        /// <summary>
        /// Edit scale flag
        /// </summary>
        public bool EditScale
        {
            get
            {
                return editScale;
            }
            set
            {
                editScale = value;
            }
        }

        /// <summary>
        /// Update position member
        /// </summary>
        public Vector3 UpdatePosition
        {
            get
            {
                return updatePosition;
            }
            set
            {
                updatePosition = value;
            }
        }

        /// <summary>
        /// Update rotation member
        /// </summary>
        public Vector3 UpdateRotation
        {
            get
            {
                return updateRotation;
            }
            set
            {
                updateRotation = value;
            }
        }

        /// <summary>
        /// Set lock on axe X to place entities at schema spawn
        /// </summary>
        public bool LockPosAxeX
        {
            get 
            { 
                return lockPosAxeX; 
            }
            set 
            { 
                lockPosAxeX = value; 
            }
        }

        /// <summary>
        /// Set lock on axe Y to place entities at schema spawn
        /// </summary>
        public bool LockPosAxeY
        {
            get 
            { 
                return lockPosAxeY; 
            }
            set 
            { 
                lockPosAxeY = value; 
            }
        }

        /// <summary>
        /// Set lock on axe Z to place entities at schema spawn
        /// </summary>
        public bool LockPosAxeZ
        {
            get 
            { 
                return lockPosAxeZ; 
            }
            set 
            { 
                lockPosAxeZ = value; 
            }
        }

        /// <summary>
        /// Show forward flag
        /// </summary>
        public bool ShowForward
        {
            get 
            { 
                return showForward; 
            }
            set 
            { 
                showForward = value; 
            }
        }

        /// <summary>
        /// Behaviour List Member
        /// </summary>
        public List<SchemaBehaviour> BehaviourList
        {
            get
            {
                return behaviours;
            }
            set 
            { 
                behaviours = value; 
            }
        }

        /// <summary>
        /// Foldout boolean member
        /// </summary>
        public bool Foldout
        {
            get
            {
                return foldout;
            }
            set
            {
                foldout = value;
            }
        }

        /// <summary>
        /// Area name member
        /// </summary>
        public string AreaName
        {
            get
            {
                return areaName;
            }
            set
            {
                areaName = value;
            }
        }

        /// <summary>
        /// Area tag id member
        /// </summary>
        public int AreaTagId
        {
            get
            {
                return areaTagId;
            }
            set 
            { 
                areaTagId = value; 
            }
        }

        /// <summary>
        /// Look at tag id member
        /// </summary>
        public int LookAtTagId
        {
            get 
            { 
                return lookAtTagId; 
            }
            set 
            { 
                lookAtTagId = value; 
            }
        }

        /// <summary>
        /// Tags id member
        /// </summary>
        public string TagBagID
        {
            get
            {
                return tagBagID;
            }
            set 
            { 
                tagBagID = value; 
            }
        }

        /// <summary>
        /// Index of TagBag prefab List
        /// </summary>
        public int TagBagIndex
        {
            get 
            { 
                return tagBagIndex; 
            }
            set 
            { 
                tagBagIndex = value; 
            }
        }

        /// <summary>
        /// Parent transform id member
        /// </summary>
        public string TagBagTransformParentId
        {
            get 
            { 
                return tagBagParentId; 
            }
            set 
            { 
                tagBagParentId = value; 
            }
        }

        /// <summary>
        /// Index of TagBag parent
        /// </summary>
        public int TagBagParentIndex
        {
            get 
            { 
                return tagBagParentIndex; 
            }
            set 
            { 
                tagBagParentIndex = value; 
            }
        }
        
        /// <summary>
        /// Editor use editorTransformParent flag member
        /// </summary>
        public bool UseParent
        {
            get 
            { 
                return useParent; 
            }
            set 
            { 
                useParent = value; 
            }
        }

        /// <summary>
        /// Editor parent transform member
        /// </summary>
        public Transform EditorParentTransform
        {
            get
            {
                return editorParentTransform;
            }
            set 
            { 
                editorParentTransform = value; 
            }
        }

        /// <summary>
        /// Script name member
        /// </summary>
        public string ScriptName
        {
            get 
            { 
                return scriptName; 
            }
        }

        /// <summary>
        /// Size member
        /// </summary>
        public virtual float Size
        {
            get
            {
                return size;
            }
            set
            {
                size = value;
            }
        }

        /// <summary>
        /// Percentage property member
        /// </summary>
        public virtual int Percentage
        {
            get
            {
                return percentage;
            }
            set
            {
                percentage = value;
            }
        }

        /// <summary>
        /// Area color property member
        /// </summary>
        public virtual Color AreaColor
        {
            get
            {
                return areaColor;
            }
            set
            {
                areaColor = value;
            }
        }

        /// <summary>
        /// Position property member
        /// </summary>
        public virtual Vector3 Position
        {
            get
            {
                return position;
            }
            set
            {
                position = value;
            }
        }

        /// <summary>
        /// Rotation property member
        /// </summary>
        public virtual Vector3 Rotation
        {
            get
            {
                return rotation;
            }
            set
            {
                rotation = value;
            }
        }

        /// <summary>
        /// Minimum spawn number property member
        /// </summary>
        public virtual int MinSpawnNumber
        {
            get
            {
                return minSpawnNumber;
            }
            set
            {
                minSpawnNumber = value;
            }
        }

        /// <summary>
        /// Maximum spawn number property member
        /// </summary>
        public virtual int MaxSpawnNumber
        {
            get
            {
                return maxSpawnNumber;
            }
            set
            {
                maxSpawnNumber = value;
            }
        }

        /// <summary>
        /// Entities Using scale property member
        /// </summary>
        public virtual bool EntitiesUsingScale
        {
            get
            {
                return entitiesUsingScale;
            }
            set
            {
                entitiesUsingScale = value;
            }
        }

        /// <summary>
        /// Forward direction from the update rotation
        /// </summary>
        public Vector3 UpdateForward
        {
            get
            {
                // Rotates the world forward axis by updateRotation, read as Euler degrees; for (0,
                // 90, 0) this gives about (1, 0, 0).
                return Quaternion.Euler(updateRotation) * Vector3.forward;
            }
        }

        /// <summary>
        /// Forward direction from the rotation
        /// </summary>
        public Vector3 Forward
        {
            get
            {
                // Same as UpdateForward but based on Rotation, read through the virtual property
                // so a subclass override is honoured.
                return Quaternion.Euler(Rotation) * Vector3.forward;
            }
        }

        /// <summary>
        /// TagBag table handler
        /// </summary>
        public TagBag BagOfTag
        {
            get
            {
                return tagBag;
            }
        }

        #endregion

        #region Editor Variables

        [SerializeField]
        private bool foldout;

        /// <summary>
        /// Holds only leaf entities: objects that come with their own TagBag are expanded and
        /// destroyed before entries reach this list. RemoveObject, OnClearObjects and Save read it.
        /// </summary>
        [SerializeField]
        private List<SpawnedObject> objSpawnedList;

        /// <summary>
        /// Optional. When null, spawned entities are not indexed and removal skips the quadtree
        /// step.
        /// </summary>
        [SerializeField]
        private QuadTree<GameObject> quadTree;

        /// <summary>
        /// Source of prefabs and IDs. SpawnObject and Load dereference it, so SetTagBag must run
        /// first.
        /// </summary>
        [SerializeField]
        private TagBag tagBag;

        [SerializeField]
        protected string tagBagID = String.Empty;

        /// <summary>
        /// Index into tagBag.tags of the prefab SpawnObject creates. The constructor runs after
        /// this initialiser and sets it to 0; Load recomputes it from tagBagID.
        /// </summary>
        [SerializeField]
        protected int tagBagIndex = -1;

        [SerializeField]
        protected bool useParent;

        [SerializeField]
        protected Transform editorParentTransform;

        [SerializeField]
        protected string tagBagParentId = String.Empty;

        [SerializeField]
        protected int tagBagParentIndex = -1;

        [SerializeField]
        protected string scriptName;

        [SerializeField]
        protected string areaName;

        [SerializeField]
        protected float size;

        [SerializeField]
        protected Color areaColor;

        [SerializeField]
        protected Vector3 position;

        [SerializeField]
        protected Vector3 rotation;

        /// <summary>
        /// Chance out of 100 for each extra spawn roll in OnSpawnObjects; SetDataInternal also
        /// derives the area colour's alpha from it.
        /// </summary>
        [SerializeField]
        protected int percentage;

        /// <summary>
        /// minSpawnNumber instances always spawn; maxSpawnNumber minus minSpawnNumber further
        /// instances are each rolled against percentage.
        /// </summary>
        [SerializeField]
        protected int minSpawnNumber;

        [SerializeField]
        protected int maxSpawnNumber;

        [SerializeField]
        protected int areaTagId;

        [SerializeField]
        protected bool entitiesUsingScale;

        [SerializeField]
        public int lookAtTagId;

        #endregion

        #region Constructors

        /// <summary>
        /// Runs after the field initialisers, so its values win; for example, tagBagIndex and
        /// tagBagParentIndex become 0 rather than -1. With min 0, max 1 and percentage 0, a fresh
        /// area spawns nothing.
        /// </summary>
        public SchemaArea()
        {
            tagBagID = String.Empty;
            tagBagIndex = 0;
            areaName = String.Empty;
            areaTagId = 0;
            size = 1f;
            areaColor = Color.gray;
            position = Vector3.zero;
            rotation = Vector3.zero;
            percentage = 0;             // 0% Do not spawn
            scriptName = gScriptName;
            minSpawnNumber = 0;
            maxSpawnNumber = 1;
            entitiesUsingScale = false;
            tagBagParentIndex = 0;      
            tagBagParentId = String.Empty;
            useParent = false;
            editorParentTransform = null;

            objSpawnedList = new List<SpawnedObject>();
            behaviours = new List<SchemaBehaviour>();
        }

        #endregion

        /// <summary>
        /// Set data copy from another schema
        /// </summary>
        /// <param name="copy"></param>
        public virtual void SetData(SchemaArea copy)
        {
            // Subclasses can override SetData and still reuse SetDataInternal for the base fields.
            SetDataInternal(copy);
        }

        /// <summary>
        /// Set data copy from another schema
        /// </summary>
        /// <param name="copy"></param>
        protected void SetDataInternal(SchemaArea copy)
        {
            // Mixes property reads and direct field reads of copy. Position and rotation also seed
            // updatePosition and updateRotation, so the copy starts with its edit pose equal to
            // its spawn pose. Lock flags, lookAtTagId, tagBag and quadTree keep their current
            // values.
            this.tagBagID = copy.TagBagID;
            this.tagBagIndex = copy.TagBagIndex;
            this.areaName = copy.AreaName;
            this.areaTagId = copy.areaTagId;
            this.size = copy.Size;
            this.position = this.updatePosition = copy.Position;
            this.rotation = this.updateRotation = copy.Rotation;
            this.percentage = copy.Percentage;
            this.scriptName = copy.ScriptName;
            this.minSpawnNumber = copy.MinSpawnNumber;
            this.maxSpawnNumber = copy.MaxSpawnNumber;
            this.entitiesUsingScale = copy.EntitiesUsingScale;
            // This is a reference assignment: both areas now hold the same list object, so a Clear
            // and refill through Load on either one changes both.
            this.behaviours = copy.BehaviourList;
            this.tagBagParentIndex = copy.tagBagParentIndex;
            this.tagBagParentId = copy.tagBagParentId;
            this.useParent = copy.useParent;
            this.editorParentTransform = copy.editorParentTransform;

            // Uses this.percentage, copied above, so the order matters. Percentage 0 gives alpha
            // 0.5, 50 gives 1.0 and 100 gives 1.5, which Color stores without clamping.
            float alpha=(percentage+50) / 100f;
            Color c = copy.AreaColor;
            c.a = alpha;
            this.areaColor = c;

            this.showForward = copy.ShowForward;

            // Registration comes last so behaviours see the fully copied state.
            Behaviour_Add(this);
        }

        /// <summary>
        /// Set TagBag table handler
        /// </summary>
        /// <param name="tagsBag">TagBag</param>
        public void SetTagBag(TagBag tagsBag)
        {
            this.tagBag = tagsBag;
        }

        /// <summary>
        /// Setup options to use parent transform var
        /// </summary>
        public void SetUseParentTransform(bool useParent, int tagBagParentIndex, string tagBagParentId)
        {
            this.useParent = useParent;
            this.tagBagParentIndex = tagBagParentIndex;
            this.tagBagParentId = tagBagParentId;
        }

        /// <summary>
        /// Setup editor's parent transform
        /// </summary>
        public void SetEditorParentTransform(Transform editorParentTransform)
        {
            this.editorParentTransform = editorParentTransform;
        }

        /// <summary>
        /// Setup QuadTree handler
        /// </summary>
        /// <param name="qt"></param>
        public void SetQuadTree(QuadTree<GameObject> qt)
        {
            // Passing null turns quadtree indexing off for later spawns.
            this.quadTree = qt;
        }

        #region Spawn Objects

        /// <summary>
        /// Matches entries by equal GetHashCode values rather than by reference and stops at the
        /// first match; an empty list gives false.
        /// </summary>
        private bool SpawnedItemsContains(GameObject obj)
        {                        
            bool ret = false;

            foreach (SpawnedObject spawnedObj in objSpawnedList)
            {
                if (spawnedObj.obj.GetHashCode() == obj.GetHashCode())
                {
                    ret = true;
                    break;
                }
            }

            return ret;
        }

        /// <summary>
        /// Only called after SpawnedItemsContains found a match, so the counter stops at that
        /// entry's index. An empty list leaves it at -1, and nothing is removed.
        /// </summary>
        private void SpawnedItemsRemove(GameObject obj)
        {
            int remLstIdx = -1;

            foreach (SpawnedObject spawnedObj in objSpawnedList)
            {
                remLstIdx = remLstIdx + 1;

                if (spawnedObj.obj.GetHashCode() == obj.GetHashCode())
                {
                    break;
                }
            }

            if (remLstIdx != -1)
            {
                objSpawnedList.RemoveAt(remLstIdx);
            }
        }

        /// <summary>
        /// A non-null obj must be a GameObject or the casts throw InvalidCastException. An
        /// untracked object is neither destroyed nor reported per entity, but Behaviour_Destroy
        /// still runs.
        /// </summary>
        public void RemoveObject(UnityEngine.Object obj)
        {
            if (SpawnedItemsContains((GameObject)obj))
            {
                Behaviour_DestroyEntity(obj);

                if(quadTree!=null)
                {
                    QuadTreePositionItem<GameObject> qtItem = quadTree.GetItem((GameObject)obj);

                    if(qtItem!=null)
                    {
                        // Deleted from the quadtree before destruction so spatial queries stop
                        // returning it.
                        qtItem.Delete();

                        qtItem = null;
                    }
                }

                // Destroy is deferred to the end of the frame, so SpawnedItemsRemove can still
                // read the object just after.
                UnityEngine.GameObject.Destroy(obj);

                SpawnedItemsRemove((GameObject)obj);
            }

            Behaviour_Destroy();
        }

        /// <summary>
        /// Each axis is either locked to position or set to the sphere sample times size plus
        /// position. Example: size 2, position (10, 0, 5), only Y locked and sample (0.5, 0.3,
        /// -0.2) give (11, 0, 4.6). Unlocked axes stay within size of position.
        /// </summary>
        private Vector3 GetRandomUnitPoint()
        {
            Vector3 v3dRetUnitPoint = UnityEngine.Random.insideUnitSphere;

            v3dRetUnitPoint = (Vector3.right * (((lockPosAxeX?1:0)*position.x) + ((1 - (lockPosAxeX?1:0)) * (v3dRetUnitPoint.x * size + position.x)))) +
                              (Vector3.up * (((lockPosAxeY?1:0)*position.y) + ((1 - (lockPosAxeY?1:0)) * (v3dRetUnitPoint.y * size + position.y)))) +
                              (Vector3.forward * (((lockPosAxeZ?1:0)*position.z) + ((1- (lockPosAxeZ?1:0)) * (v3dRetUnitPoint.z * size + position.z))));

            return v3dRetUnitPoint;
        }

        /// <summary>
        /// Leaves the object untouched unless useParent is on and a parent is set. Example: an
        /// unrotated, unscaled parent at (5, 0, 0) moves an object from (1, 0, 0) to (6, 0, 0).
        /// </summary>
        private void TransformCoordinates(GameObject obj)
        {
            // Transform local position/rotation to editor transform reference    
            if(useParent && editorParentTransform != null)
            {
                Vector3 pos = editorParentTransform.TransformPoint(obj.transform.position);
                obj.transform.position = pos;

                // The parent's rotation is composed with the object's rotation.
                Quaternion rot = editorParentTransform.rotation * obj.transform.rotation;
                obj.transform.rotation = rot;
            }
        }

        /// <summary>
        /// TagBagInstantiate may destroy gameObj when it carries a TagBag, so the later steps work
        /// on insertedList, not gameObj.
        /// </summary>
        private void SpawnObject()
        {
            GameObject gameObj = (GameObject)UnityEngine.GameObject.Instantiate(
                tagBag.tags[TagBagIndex].Obj,
                GetRandomUnitPoint(),
                Quaternion.Euler(updateRotation));

            gameObj.AddComponent<ObjectHandler>().mySchemaOwner = this;

            // The quadtree is used only when SetQuadTree supplied one.
            List<SpawnedObject> insertedList = TagBagInstantiate(AreaName, tagBag.tags[TagBagIndex].ID, gameObj, (quadTree!=null)?true:false);

            // Turning happens after expansion, so every leaf faces the target. If no scene object
            // has that tag, nothing is turned.
            if (lookAtTagId != (int)ELookAt.Nothing)
            {
                if (GameObject.FindWithTag(lookAtTag[lookAtTagId]) != null)
                {
                    Transform lookAtObject = GameObject.FindWithTag(lookAtTag[lookAtTagId]).transform;

                    foreach (SpawnedObject obj in insertedList)
                    {
                        obj.obj.transform.LookAt(lookAtObject.position);
                    }
                }
            }

            objSpawnedList.AddRange(insertedList);
        }
        

        /// <summary>
        /// Pairs a spawned instance with the tag bag ID it came from; Save writes the ID next to
        /// the instance's transform.
        /// </summary>
        private class SpawnedObject
        {
            public string id;
            public UnityEngine.GameObject obj;

            public SpawnedObject(string id, UnityEngine.GameObject obj)
            {
                this.id = id;
                this.obj = obj;
            }
        }

        /// <summary>
        /// Returns the leaf objects produced from obj. When obj has no TagBag, the recursive
        /// overload adds nothing, so obj itself becomes the single entry after parent re-basing and
        /// dictionary registration. Objects that come from a bag are handled inside the recursion.
        /// </summary>
        private List<SpawnedObject> TagBagInstantiate(string areaName, string tagBagid, GameObject obj, bool useQuadTree = false)
        {
            List<SpawnedObject> list = new List<SpawnedObject>();

            TagBagInstantiate(obj, list, useQuadTree);

            if (list.Count == 0)
            {
                TransformCoordinates(obj);

                // Add to dictionary
                AddObjectToDictionary(areaName.GetHashCode(), obj);

                list.Add(new SpawnedObject(tagBagid, obj));
            }

            return list;
        }

        /// <summary>
        /// If obj has a TagBag, each entry is created at its own random point, re-based onto the
        /// parent, registered and linked to this area. With a quadtree, each is also inserted. Then
        /// obj is reported to behaviours, dropped from list and destroyed. Objects without a TagBag
        /// end the recursion and stay in list; a bag of two plain prefabs yields those two
        /// instances.
        /// </summary>
        private void TagBagInstantiate(GameObject obj, List<SpawnedObject> list, bool useQuadTree)
        {
            Vector3 rndUnitPos = Vector3.zero;

            if(useQuadTree)
            {
                // With a quadtree, the items at a random point are queried, up to maxRetries more
                // times while the result holds at least MaxItems entries.
                int tries = 0;
                int maxRetries = 5;
                rndUnitPos = GetRandomUnitPoint();
                List<QuadTreePositionItem<GameObject>> qtList = new List<QuadTreePositionItem<GameObject>>();
                quadTree.GetItems(rndUnitPos, ref qtList);

                while (qtList.Count >= quadTree.MaxItems && tries < maxRetries)
                {
                    quadTree.GetItems(rndUnitPos, ref qtList);

                    tries = tries + 1;
                }
                
            }
            


            TagBag bag = obj.GetComponent<TagBag>();
            List<SpawnedObject> added = new List<SpawnedObject>();

            if (bag != null)
            {
                // FOREACH (TAG)
                for (int i = 0; i < bag.tags.Count; i=i+1)
                {
                    // Spawn Entity
                    GameObject objEntity = (GameObject)UnityEngine.GameObject.Instantiate(
                        bag.tags[i].Obj,
                        GetRandomUnitPoint(),
                        Quaternion.Euler(updateRotation));

                    TransformCoordinates(objEntity);

                    // Add to dictionary
                    AddObjectToDictionary(AreaName.GetHashCode(), objEntity);

                    objEntity.AddComponent<ObjectHandler>().mySchemaOwner = this;

                    SpawnedObject spawned = new SpawnedObject(bag.tags[i].ID, objEntity);
                    list.Add(spawned);
                    added.Add(spawned);

                    // Needs a collider on the entity, since its bounds size the quadtree item.
                    if (useQuadTree)
                    {
                        // Add to quadtree
                        QuadTreePositionItem<GameObject> qtItem = new QuadTreePositionItem<GameObject>(objEntity, quadTree.BoundAlign, objEntity.transform.position, objEntity.collider.bounds);
                        quadTree.Insert(qtItem);
                    }
                }

                Behaviour_SpawnEntity(obj);
                
                // obj is only in list when an outer call added it; at the top level this removes
                // nothing.
                list.RemoveAll(s => s.obj == obj);
                // DestroyImmediate removes the container at once, before its children are expanded
                // below.
                UnityEngine.GameObject.DestroyImmediate(obj);
            }
            else
            {
                return;
            }

            // Each entry added by this call is expanded in turn; containers are removed from the
            // list before they are destroyed.
            foreach(SpawnedObject spawnObj in added)
            {
                TagBagInstantiate(spawnObj.obj, list, useQuadTree);
            }
        }

        /// <summary>
        /// Appends to the list for hashcode, creating and storing a new list the first time a key
        /// appears.
        /// </summary>
        private void AddObjectToDictionary(int hashcode, GameObject obj)
        {
            List<GameObject> objectList = null;

            if (dictObjectsBehaviours.TryGetValue(hashcode, out objectList))
            {
                objectList.Add(obj);
            }
            else
            {
                objectList = new List<GameObject>();

                objectList.Add(obj);

                dictObjectsBehaviours.Add(hashcode, objectList);
            }
        }
        /// <summary>
        /// Function to spawn objects per layer
        /// </summary>
        public virtual void OnSpawnObjects()
        {
            // Spawn base number
            for (int i = 0; i < minSpawnNumber; ++i)
            {
                SpawnObject();
            }

            // Spawn extra members
            int nReminderSpawnNumber = (maxSpawnNumber - minSpawnNumber);

            // A negative difference (max below min) skips this loop. Integer Random.Range excludes
            // 101, so rolls run from 0 to 100 and pass below percentage; with 40, 40 of the 101
            // values pass. Example: min 2 and max 5 give 2 certain spawns and 3 rolls.
            for (int j = 0; j < nReminderSpawnNumber; ++j)
            {
                int randominess = UnityEngine.Random.Range(0, 101);

                if (randominess < percentage)
                {
                    SpawnObject();
                }
            }
        }

        /// <summary>
        /// Behaviour Spawn
        /// </summary>
        public virtual void OnExecuteBehaviour()
        {
            // Hands every area's objects to this area's behaviours, so they only see what has been
            // spawned before this call.
            Behaviour_Spawn(dictObjectsBehaviours);
        }

        /// <summary>
        /// Function to clear spawned objects
        /// </summary>
        public virtual void OnClearObjects()
        {
            // Each tracked object is removed from the quadtree and destroyed, then the list is
            // emptied. Behaviours are not notified, and dictObjectsBehaviours keeps its entries.
            for (int i = 0; i < objSpawnedList.Count; ++i)
            {
                if (quadTree != null)
                {
                    QuadTreePositionItem<GameObject> qtItem = quadTree.GetItem(objSpawnedList[i].obj);

                    if (qtItem != null)
                    {
                        qtItem.Delete();

                        qtItem = null;
                    }
                }

                GameObject.Destroy(objSpawnedList[i].obj);

                objSpawnedList[i] = null;
            }

            objSpawnedList.Clear();
        }

        public virtual void OnRemove()
        {
            Behaviour_Remove();
        }
        #endregion

        /// <summary>
        /// Corners of a square on the XZ plane at UpdatePosition.y with half-width Size. Example:
        /// UpdatePosition (0, 1, 0) and Size 2 give (-2, 1, -2), (-2, 1, 2), (2, 1, 2), (2, 1, -2).
        /// </summary>
        public virtual Vector3[] GetPointsForAABB()
        {
            Vector3[] points = new Vector3[] {
                            new Vector3(UpdatePosition.x - Size, UpdatePosition.y, UpdatePosition.z - Size),
                            new Vector3(UpdatePosition.x - Size, UpdatePosition.y, UpdatePosition.z + Size),
                            new Vector3(UpdatePosition.x + Size, UpdatePosition.y, UpdatePosition.z + Size),
                            new Vector3(UpdatePosition.x + Size, UpdatePosition.y, UpdatePosition.z - Size)};

            return points;
        }

        public virtual void Save(ref SchemaReference.AreaReference area)
        {
            area.scriptName = ScriptName;
            area.areaName = AreaName;
            area.tagBagId = TagBagID;
            area.size = Size;
            area.areaTagId = AreaTagId;
            area.lookAtTagId = LookAtTagId;
            
            area.color = AreaColor;
            area.position = Position; // Spawned Position
            area.rotation = Rotation; // Spawned Rotation
            area.forward = Forward; // Spawned Forward
            area.percentage = Percentage;
            area.minSpawnNumber = MinSpawnNumber;
            area.maxSpawnNumber = MaxSpawnNumber;
            area.entitiesUseScale = EntitiesUsingScale;
            area.updatePosition = UpdatePosition;
            area.updateRotation = UpdateRotation;
            area.updateForward = UpdateForward;
            area.lockPosAxeX = LockPosAxeX;
            area.lockPosAxeY = LockPosAxeY;
            area.lockPosAxeZ = LockPosAxeZ;
            area.showForward = ShowForward;

            // A new list holding the same SchemaBehaviour objects, so later adds or removals on
            // BehaviourList don't change the saved list.
            area.behaviourListIns = new List<SchemaBehaviour>(BehaviourList.Count);
           
            for (int i = 0; i < BehaviourList.Count; i = i + 1)
            {
                area.behaviourListIns.Add(BehaviourList[i]);
            }

            // Each spawned instance is stored by its tag bag ID plus the world and local transform
            // values read at save time.
            int objCount = objSpawnedList.Count;
            area.spawnList = new List<SchemaReference.SpawnedObjectRef>(objCount);

            for (int i = 0; i < objCount; ++i)
            {
                SpawnedObject so = objSpawnedList[i];

                SchemaReference.SpawnedObjectRef sor = new SchemaReference.SpawnedObjectRef();

                sor.id = so.id;
                sor.position = so.obj.transform.position;
                sor.rotation = so.obj.transform.rotation.eulerAngles;
                sor.forward = so.obj.transform.forward;
                sor.localScale = so.obj.transform.localScale;
                sor.localPosition = so.obj.transform.localPosition;
                sor.localRotation = so.obj.transform.localRotation;

                area.spawnList.Add(sor);
            }

            Behaviour_Save(this, area);
        }

        /// <summary>
        /// Restores settings and behaviours only. The spawn list, parent transform options and tag
        /// bag parent values are not read from area.
        /// </summary>
        public virtual void Load(SchemaReference.AreaReference area)
        {
            this.AreaName = area.areaName;
            this.TagBagID = area.tagBagId;
            // Needs SetTagBag to have run first. The lookup uses the ID assigned just above, so it
            // must stay after that line.
            this.TagBagIndex = tagBag.GetIndexByObjectID(TagBagID);
            this.Size = area.size;
            this.AreaColor = area.color;
            this.Position = area.position;
            this.Rotation = area.rotation;
            this.Percentage = area.percentage;
            this.MinSpawnNumber = area.minSpawnNumber;
            this.MaxSpawnNumber = area.maxSpawnNumber;
            this.AreaTagId = area.areaTagId;
            this.LookAtTagId = area.lookAtTagId;
            this.EntitiesUsingScale = area.entitiesUseScale;
            this.UpdatePosition = area.updatePosition;
            this.UpdateRotation = area.updateRotation;
            this.LockPosAxeX = area.lockPosAxeX;
            this.LockPosAxeY = area.lockPosAxeY;
            this.LockPosAxeZ = area.lockPosAxeZ;
            this.ShowForward = area.showForward;

            // Every saved behaviour is added.
            this.BehaviourList.Clear();

            foreach (SchemaBehaviour behaviour in area.behaviourListIns)
            {
                this.BehaviourList.Add(behaviour);
            }

            Behaviour_Load(this, area);
        }

        #region Static Methods

        public static string AtomicScriptName
        {
            get
            {
                return gScriptName;
            }
        }

        public static int AtomicScriptID
        {
            get
            {
                return gScriptId;
            }
        }

        /// <summary>
        /// ScriptableObject instances are created through CreateInstance rather than new.
        /// </summary>
        public static SchemaArea Create()
        {
            return CreateInstance<SchemaArea>();
        }

        #endregion
    }
}
