/*
 * Keeps a static table of leg blending settings keyed by "from&to" animation names and creates a
 * default entry the first time a pair is requested. Load fills the table from a Resources text
 * asset, and Save writes the matching file under Application.dataPath. While editing is set,
 * RequestBlending also publishes the current pair and its settings through the static editing
 * fields.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class LegAnimLibrary : MonoBehaviour {
	public struct LegAnimBlending
	{

		public AnimationCurve interpolationCurve;//shape of foot moving track, should based on distance, direction and speed...
		public float preInterpolation;
		public float postInterpolation;
	}
	
	public static Dictionary<string,LegAnimBlending> dictionary=new Dictionary<string, LegAnimBlending>();
	public static bool editing=false;
	public static string editingFromAnim;
	public static string editingToAnim;
	public static LegAnimBlending editingBlending;
	public static float timeline=0;
	public static bool editingBlendingChanged=false;
	public static string lastPair=string.Empty;
	
	/// <summary>
	/// Null or empty names return a default struct with a null curve and zero times, and nothing is
	/// stored.
	/// </summary>
	public static LegAnimBlending RequestBlending(string fromAnim,string toAnim)
	{
		if (fromAnim==string.Empty||toAnim==string.Empty||fromAnim==null||toAnim==null)
			return new LegAnimBlending();
			
		string key=fromAnim+"&"+toAnim;
		
		
		if (editing)
		{
			editingFromAnim=fromAnim;
			editingToAnim=toAnim;
		}
				
		if (dictionary.ContainsKey(key))
		{
			if (editing)
			{
				editingBlending=dictionary[fromAnim+"&"+toAnim];
				// editingBlendingChanged is raised only when the request switches to a different
				// stored pair; a newly created pair doesn't raise it.
				if (lastPair!=key)
				{
					editingBlendingChanged=true;
					lastPair=key;
				}
			}
			
			return dictionary[fromAnim+"&"+toAnim];
		}
		
		
		// An unknown pair gets a linear 0-to-1 curve with 0.2 before and after, and it is stored,
		// so later requests return the same settings.
		LegAnimBlending newLegAnimBlending=new LegAnimBlending();
		
		
		newLegAnimBlending.interpolationCurve=AnimationCurve.Linear(0,0,1,1);
		newLegAnimBlending.preInterpolation=0.2f;
		newLegAnimBlending.postInterpolation=0.2f;
		
		dictionary.Add(key,newLegAnimBlending);

		if (editing)
		{
			editingBlending=newLegAnimBlending;
		}
		
		return newLegAnimBlending;
	}
	
	public static void ReplaceBlending(string fromAnim,string toAnim,LegAnimBlending blending)
	{
		if (fromAnim==string.Empty||toAnim==string.Empty||fromAnim==null||toAnim==null)
			return ;
		string key=fromAnim+"&"+toAnim;
		if (dictionary.ContainsKey(key))
		{
			dictionary[key]=blending;
		}else
		{
			dictionary.Add(key,blending);		
		}
	}
	
	public static void Save()
	{
		// Record layout: the key; pre and post with four decimals; the keyframe count; then time,
		// value, in-tangent and out-tangent, one per line.
		System.IO.StreamWriter sw = new System.IO.StreamWriter(Application.dataPath+"/Resources/Animation/leganim.txt");


		foreach (KeyValuePair<string, LegAnimBlending> p in dictionary) {
			sw.WriteLine(p.Key);
			
			sw.WriteLine(p.Value.preInterpolation.ToString("F4"));
			sw.WriteLine(p.Value.postInterpolation.ToString("F4"));
			
			AnimationCurve ac=p.Value.interpolationCurve;
			Keyframe[] kfs=ac.keys;
			sw.WriteLine(kfs.Length);
			for(int i=0;i<kfs.Length;i++){
				Keyframe kf=kfs[i];
				sw.WriteLine(kf.time);
				sw.WriteLine(kf.value);
				sw.WriteLine(kf.inTangent);
				sw.WriteLine(kf.outTangent);
			}
		}
		
		sw.Close();	
	}
	
	public static void Load()
	{
		TextAsset legAnimConfig=Resources.Load("Animation/leganim") as TextAsset;
		
		if (legAnimConfig!=null)
		{
			string txt=legAnimConfig.text;
			
			string[] lines=txt.Replace("\r","").Split(new char[]{'\n'});
			int activeLine=0;
			// Each record spans 4 + 4 × keyframe-count lines, so a pair with two keyframes takes
			// 12. The final WriteLine leaves an empty last element after the split, and the
			// Length-1 bound skips it.
			while (activeLine<(lines.Length-1))
			{
				// The key is split at the last '&', so only the from-name may itself contain '&'.
				string from=lines[activeLine].Substring(0,lines[activeLine].LastIndexOf('&'));
				
				string to=lines[activeLine].Substring(lines[activeLine].LastIndexOf('&')+1,lines[activeLine].Length-lines[activeLine].LastIndexOf('&')-1);
				
				int kfline=4;
				LegAnimBlending legAnimBlending=new LegAnimBlending();
				legAnimBlending.preInterpolation=float.Parse(lines[activeLine+1]);
				legAnimBlending.postInterpolation=float.Parse(lines[activeLine+2]);
				
				legAnimBlending.interpolationCurve=AnimationCurve.Linear(0,0,1,1);
				
				int kfCount=int.Parse(lines[activeLine+3]);
				Keyframe[] kfs=new Keyframe[kfCount];
				for(int i=0;i<kfs.Length;i++){
					kfs[i]=new Keyframe();
					kfs[i].time=float.Parse(lines[activeLine+4+i*4]);
					kfs[i].value=float.Parse(lines[activeLine+4+i*4+1]);
					kfs[i].inTangent=float.Parse(lines[activeLine+4+i*4+2]);
					kfs[i].outTangent=float.Parse(lines[activeLine+4+i*4+3]);
				}
				
				legAnimBlending.interpolationCurve=new AnimationCurve(kfs);
				
				kfline+=kfCount*4;
				
				// Entries are added or overwritten; pairs already in the table but absent from the
				// file stay.
				ReplaceBlending(from,to,legAnimBlending);
				
				activeLine+=kfline;
			}	
			
		}
		editingBlendingChanged=true;
	}
}
