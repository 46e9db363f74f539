/*
 * Distinguishes a load request for one resource from one for several.
 */
namespace ABM
{
	public enum LoadRequestType
	{
		SingleResource,
		MultipleResources				
	}	
}
