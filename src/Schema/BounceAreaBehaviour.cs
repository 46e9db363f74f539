/*
 * Routes both Execute overloads to one private handler, passing the area's name when an Area is
 * given and an empty string when only the object dictionary arrives.
 */
using UnityEngine;
using System.Collections.Generic;

namespace Schema
{
	public class BounceAreaBehaviour : SchemaBehaviour
	{
		private const string _script = "BounceArea";
		
		public BounceAreaBehaviour(){}
		
		private void ExecuteBounce(string areaName, Dictionary<int, List<GameObject>> args)
		{
			
		}

		public override void Execute(Area schemaArea, Dictionary<int, List<GameObject>> args )
		{
			ExecuteBounce(schemaArea.Name, args);
		}
		
		public override void Execute(Dictionary<int, List<GameObject>> args)
		{
			ExecuteBounce(string.Empty, args);
		}	
	}
}
