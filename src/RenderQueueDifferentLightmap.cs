/*
 * Gives each pair of material name and lightmap index its own material instance and render queue,
 * kept in a static table shared by every instance of this component. The first renderer with a new
 * pair takes the lowest queue at or above desiredRenderQueue not yet stored. Later renderers with
 * the same pair reuse the stored material and queue.
 */
using UnityEngine;
using System.Collections.Generic;

public class RenderQueueDifferentLightmap : MonoBehaviour {
	public int desiredRenderQueue;

	/// <summary>
	/// Keyed by the hash of the shared material's name. Each MaterialInfo keeps three parallel
	/// lists with one entry per lightmap index.
	/// </summary>
	private static Dictionary<int, MaterialInfo> materialList;

	void Awake () {
		if(materialList == null)
		{
			materialList = new Dictionary<int, MaterialInfo>();
		}
		ApplyRenderQueue();
	}

	public void ApplyRenderQueue () {
		int materialKey = renderer.sharedMaterial.name.GetHashCode();

		if(materialList.ContainsKey(materialKey))
		{
			MaterialInfo info = materialList[materialKey];
			int lightmapPosition = info.LightmapIndexContained(renderer.lightmapIndex);

			if(lightmapPosition != -1)
			{
				renderer.sharedMaterial = info.materialList[lightmapPosition];
				desiredRenderQueue = info.renderQueueList[lightmapPosition];
			}
			else
			{
				info.lightmapIndexList.Add(renderer.lightmapIndex);
				// Scans the queues stored under every material, so a new pair never takes one
				// already handed out. For example, if 3000 and 3001 are taken, a request for 3000
				// ends at 3002.
				while(CheckIfRenderQueueIsUsed(desiredRenderQueue))
				{
					desiredRenderQueue++;
				}
				info.renderQueueList.Add(desiredRenderQueue);
				// renderer.material gives this renderer its own material instance. The next line
				// therefore sets the queue on that instance rather than on the original asset.
				info.materialList.Add(renderer.material);
				renderer.sharedMaterial.renderQueue = desiredRenderQueue;
			}
		}
		else
		{
			while(CheckIfRenderQueueIsUsed(desiredRenderQueue))
			{
				desiredRenderQueue++;
			}
			MaterialInfo newInfo = new MaterialInfo();
			newInfo.lightmapIndexList.Add(renderer.lightmapIndex);
			newInfo.renderQueueList.Add(desiredRenderQueue);
			int newKey = renderer.sharedMaterial.name.GetHashCode();
			newInfo.materialList.Add(renderer.material);
			renderer.sharedMaterial.renderQueue = desiredRenderQueue;
			materialList.Add(newKey, newInfo);
		}
	}

	private bool CheckIfRenderQueueIsUsed(int desiredRQueue)
	{
		foreach(KeyValuePair<int, MaterialInfo> entry in materialList)
		{
			int position = entry.Value.RenderQueueContained(desiredRQueue);
			if(position != -1)
			{
				return true;
			}
		}
		return false;
	}

	private class MaterialInfo
	{
		public List<Material> materialList = new List<Material>();
		public List<int> lightmapIndexList = new List<int>();
		public List<int> renderQueueList = new List<int>();

		public int LightmapIndexContained(int lightmapIndexParam)
		{
			for(int i = 0; i < lightmapIndexList.Count; i++)
			{
				if(lightmapIndexList[i] == lightmapIndexParam)
				{
					return i;
				}
			}
			return -1;
		}

		public int RenderQueueContained(int renderQueueInt)
		{
			for(int i = 0; i < renderQueueList.Count; i++)
			{
				if(renderQueueList[i] == renderQueueInt)
				{
					return i;
				}
			}
			return -1;
		}
	}
}
