/*
 * Holds two process-wide static ArrayLists, one for template point sets and one for template
 * descriptions, each starting empty.
 */
using System.Collections;

public class GestureTemplates
{
	
	public static ArrayList Templates = new System.Collections.ArrayList(new ArrayList[0]);
	public static ArrayList TemplateInfo = new System.Collections.ArrayList(new GestureTemplateSaved.TemplateInfo.template_description[0]);
	
	public GestureTemplates ()
	{
		
	}
}
