/*
 * A scene component that holds the editor setup for schemas: whether and where to show an AABB,
 * the quadtree manager and tag bag, the parent transform options, the last save paths and file
 * name, and the lists of all and active schema areas. Its lifecycle methods have empty bodies, so
 * it acts only as a data holder that other code reads and writes.
 */
using UnityEngine;


namespace Schema
{

    public class SchemaManager : MonoBehaviour
    {
        #region Structures

        /// <summary>
        /// Used by schema grid, to setup X,Z
        /// coordinates in schema
        /// </summary>
        public class AABB
        {
            public Vector3 Center;
            public Vector3 Extent;

            /// <summary>
            /// Both vectors start at zero, so an untouched box is a single point at the origin.
            /// </summary>
            public AABB()
            {
                Center = Vector3.zero;
                Extent = Vector3.zero;
            }
        }

        #endregion

        #region Variables

        public bool showAABB = false;
        public AABB aabb = new AABB();
        public QuadTree.QuadTreeManager quadTreeMgr;
        public TagBag tagsBagMgr;

        public bool useParent = false;
        public Transform editorParentTransform = null;

        #endregion

        #region Saving Options

        public string schemaLastPath = string.Empty;
        public string schemaLastFilePath = string.Empty;
        public string schemaFilename = string.Empty;

        #endregion

        #region Areas varibables

        public System.Collections.Generic.List<SchemaArea> schemaList = 
            new System.Collections.Generic.List<SchemaArea>();

        public System.Collections.Generic.List<SchemaArea> activeSchemaList =
            new System.Collections.Generic.List<SchemaArea>();

        #endregion

        #region Array index variables

        /// <summary>
        /// Starts at -1 with an empty ID. Together with useParent, these mirror the arguments of
        /// SchemaArea.SetUseParentTransform.
        /// </summary>
        public int tagBagParentIndex = -1;

        public string tagBagParentId = string.Empty;

        #endregion

        #region Methods

        private void Awake()
        {
        }

        private void Start()
        {
        }

        private void Update()
        {
        }

        private void FixedUpdate()
        {
        }

        private void Destroy()
        {
        }

        /// <summary>
        /// Called when the object is renderer by the camera
        /// </summary>
        private void OnPostRender()
        {

        }

        private void OnGizmos()
        {

        }

        #endregion
    }

}//namespace Schema
