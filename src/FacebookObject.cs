/*
 * Asset whose property builds JSON object text from its fields. It nests imageUrl under image.url
 * and prefixes type with a namespace.
 */
using UnityEngine;

public class FacebookObject : ScriptableObject
{
	public string title;
	public string description;
	public string url;
	public string imageUrl;
	public string type;
	
	public string ObjectForFacebookAPI
	{
		get{return "{\"title\" : \"" + this.title +
									"\"," +

									"\"description\" : \"" + this.description +
									"\"," +

									"\"image\" : {" +
									"\"url\" : \"" + imageUrl +
									"\"}," +

									"\"url\" : \"" + this.url +
									"\"," +

									"\"type\" : \"" + "YOUR_FACEBOOK_APP_NAMESPACE:" + this.type +
									"\"" + "}";}
	}
}
