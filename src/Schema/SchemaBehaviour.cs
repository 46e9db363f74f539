using UnityEngine;
using System.Collections.Generic;

namespace Schema
{
	/// <summary>
	/// Schema behaviour.
	/// </summary>
	public class SchemaBehaviour : ScriptableObject
	{	
		[SerializeField]
		private SchemaBehaviourType behaviourType;
		/// <summary>
		/// Read-only for code; it is set through serialized data.
		/// </summary>
		public SchemaBehaviourType BehaviourType{get{return behaviourType;}}

		[SerializeField]
		protected SchemaBehaviourConfiguration configuration;
		
		/// <summary>
		/// Execute with one specific area
		/// </summary>
		/// <param name="schemaArea">Schema area.</param>
		/// <param name="args">Arguments.</param>
		public virtual void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args)
		{			
		}

		/// <summary>
		/// Execute with the given game objects
		/// </summary>
		/// <param name="args">Arguments.</param>
		public virtual void Execute(Dictionary<int, List<GameObject>> args)
		{			
		}

		/// <summary>
		/// Execute with one specific object
		/// </summary>
		/// <param name="obj">Object.</param>
		public virtual void Execute(Object obj)
		{			
		}
		
		/// <summary>
		/// Add the specified schema.
		/// </summary>
		/// <param name="schema">Schema.</param>
		public virtual void Add(SchemaArea schema)
		{			
		}
		
		/// <summary>
		/// Destroy the specified object.
		/// </summary>
		/// <param name="obj">Object.</param>
		public virtual void Destroy(Object obj)
		{								
		}
		
		/// <summary>
		/// Destroy this instance.
		/// </summary>
		public virtual void Destroy()
		{								
		}

		/// <summary>
		/// Remove this instance.
		/// </summary>
		public virtual void Remove()
		{								
		}

		/// <summary>
		/// Load with the specified schema and area reference.
		/// </summary>
		public virtual void Load(SchemaArea schema, SchemaReference.AreaReference area)
		{							
		}

		/// <summary>
		/// The virtual methods of this class do nothing unless a subclass overrides them.
		/// </summary>
		public virtual void LoadObjects(List<Object> objects)
		{							
		}

		/// <summary>
		/// Save this instance.
		/// </summary>
		public virtual void Save(SchemaArea schema, SchemaReference.AreaReference area)
		{						
		}
	}

	[System.Serializable]
	public class SchemaBehaviourConfigurationElem
	{
		public string AreaID;	
		public string AreaName;
	}
	
	public class SchemaBehaviourConfiguration : ScriptableObject
	{
		[SerializeField]
		private SchemaBehaviourConfigurationElem[] configuration;
		public string this[string AreaID]
		{
			get
			{
				string areaName=null;
				
				// There is no early exit, so with duplicate AreaIDs the last match wins; with no
				// match the result is null.
				for(int i=0; i<configuration.Length; i++)
				{
					if(configuration[i].AreaID==AreaID)
					{
						areaName=configuration[i].AreaName;
					}
				}
				
				return areaName;
			}
		}
	}
}
