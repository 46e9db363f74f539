/*
 * Switches a stadium between three detail levels by showing or hiding objects chosen by tag. The
 * constructor gathers transforms, either from a hierarchy or from a given array. It then sorts
 * them once into three lists by matching each tag against the low, mid and high tag sets.
 * SetStadiumLevel activates one list and deactivates the others.
 */
using System.Collections.Generic;
using UnityEngine;

public class StadiumLevelController{

		List<string> level1Tags;
		List<string> level2Tags;
		List<string> level3Tags;

		List<Transform> level1Elements = new List<Transform>();
		List<Transform> level2Elements = new List<Transform>();
		List<Transform> level3Elements = new List<Transform>();

		 int currentLevel;

		public StadiumLevelController(Transform stadiumTransform, string[] levelLowTags, string[] levelMidTags, string[] levelHighTags){
				level1Tags = new List<string>(levelLowTags);
				level2Tags = new List<string>(levelMidTags);
				level3Tags = new List<string>(levelHighTags);

				List<Transform> stadiumTransforms = new List<Transform> (); 
				FindTools.RecursiveSearch<Transform> (stadiumTransform, ref stadiumTransforms);
				AnalizeTransforms (stadiumTransforms.ToArray ());
		}

		public StadiumLevelController(Transform[] stadiumTransforms, string[] levelLowTags, string[] levelMidTags, string[] levelHighTags){
				level1Tags = new List<string>(levelLowTags);
				level2Tags = new List<string>(levelMidTags);
				level3Tags = new List<string>(levelHighTags);

				AnalizeTransforms (stadiumTransforms);
		}

		/// <summary>
		/// Each tag is checked against all three sets, so a transform whose tag is in several sets
		/// lands in several lists.
		/// </summary>
		void AnalizeTransforms(Transform[] stadiumTransforms){
				for(int i=0; i<stadiumTransforms.Length; ++i){
						if(level1Tags.Contains(stadiumTransforms[i].tag)){
								level1Elements.Add(stadiumTransforms[i]);
						}
						if(level2Tags.Contains(stadiumTransforms[i].tag)){
								level2Elements.Add(stadiumTransforms[i]);
						}
						if(level3Tags.Contains(stadiumTransforms[i].tag)){
								level3Elements.Add(stadiumTransforms[i]);
						}
				}
		}

		/// <summary>
		/// Level 0 hides all three lists, and levels 1 to 3 show only that list. The other lists
		/// are turned off before the chosen one is turned on, so an element in both lists 1 and 3
		/// ends up active at level 3. Any other value changes nothing but is still stored as
		/// currentLevel.
		/// </summary>
		public void SetStadiumLevel(int elementLevel){
				switch(elementLevel){
						case 0:
						SetActiveElements(level1Elements, false);						
						SetActiveElements(level2Elements, false);						
						SetActiveElements(level3Elements, false);						
						break;
				case 1:
						SetActiveElements(level2Elements, false);						
						SetActiveElements(level3Elements, false);						
						SetActiveElements(level1Elements, true);						
						break;
				case 2:
						SetActiveElements(level1Elements, false);						
						SetActiveElements(level3Elements, false);						
						SetActiveElements(level2Elements, true);						
						break;
				case 3:
						SetActiveElements(level1Elements, false);						
						SetActiveElements(level2Elements, false);						
						SetActiveElements(level3Elements, true);						
						break;
				}

				currentLevel = elementLevel;
		}

		void SetActiveElements(List<Transform> elements, bool activate){
				for(int i=0; i<elements.Count; ++i){
						elements[i].gameObject.SetActive(activate);
				}
		}

		public int CurrentLevel {
				get {
						return currentLevel;
				}
		}

		~StadiumLevelController(){
				level1Tags.Clear();
				level2Tags.Clear();
				level3Tags.Clear();
				level1Elements.Clear();
				level2Elements.Clear();
				level3Elements.Clear();
		}
}
