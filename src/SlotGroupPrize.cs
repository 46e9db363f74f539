using UnityEngine;

public class SlotGroupPrize : ScriptableObject
{ 	
	/// <summary>
	/// Editor weight between 0 and 1; the manager may normalise it.
	/// </summary>
	[SerializeField][Range(0.0f, 1.0f)] private float extractionWeight;
	[SerializeField] private SlotGroupBehaviour behaviour;
	[SerializeField] private SlotMachinePrize[] prizes;	
	
	private float currentExtractionWeight;
	
	private bool initialized = false;
	
	public float ExtractionWeight
	{
		get{return extractionWeight;}
		set{extractionWeight = value;}
	}
	
	// Number of prizes available for the group pool
	public int GetPrizeLength()
	{
		return prizes.Length;
	}	
	
	// return the prize at the index "index"
	public SlotMachinePrize GetPrize(int index)
	{
		return prizes[index];
	}
	
	// reset current extraction weight from the saved value
	public void ResetCurrentExtractionWeight()
	{
		// Drops the drift that extraction built up at runtime.
		currentExtractionWeight = extractionWeight;	
	}
	
	// get/set current extraction weight runtime value
	public float CurrentExtractionWeight
	{
		get{return currentExtractionWeight;}
		set{currentExtractionWeight = value;}
	}	
	
	// Will init this class
	public void Init()
	{
		currentExtractionWeight = extractionWeight;
		initialized = true;
	}
	
	// Extract a prize from the group pool through the group behaviour
	public SlotMachinePrize Extract(ref Vector2 roll1, ref Vector2 roll2, ref Vector2 roll3)
	{
		// Run must come first, because it sets the offsets that GetRollResult reads.
		SlotMachinePrize tmpSlotMachinePrize = behaviour.Run(this);
		behaviour.GetRollResult(ref roll1, ref roll2, ref roll3);	
		return tmpSlotMachinePrize;
	}
}
