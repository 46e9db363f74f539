using UnityEngine;

/// <summary>
/// This is basically a hard coded GUI Screen that we can use to demo a basic menu in 
/// game that can create a GUI text field we then can type a schema index into.
/// </summary>
public class DebugChooseSchema : MonoBehaviour {
	
	/// <summary>
	/// Static, so the value is shared by all instances and kept across scene loads.
	/// </summary>
	public static int schemaIndex = 0;	
	
	void OnGUI(){
        GUI.TextArea(new Rect(200,200, 100, 20), "Schema num:");
		//for some reason GUI.TextField panics everytime we pass in an int instead of a string...
		string result = GUI.TextField(new Rect(200,230, 50, 20), "" + schemaIndex);
		int parsedIndex;
		// Only text that parses as an int is kept, negative numbers included. Empty or non-numeric
		// input leaves the index unchanged, and the field shows it again on the next draw.
		if (int.TryParse(result, out parsedIndex))
			schemaIndex = parsedIndex;
	}
}
