using System.Reflection;
using UnityEngine;
using UnityEngine.StandIn;
using Xunit;

// The resource manager creates, finds and unloads resources through the game's registered loaders, on its schedulers.
public class ResourcesTests
{
	const int PrefabType = 100;

	static ResourceManager NewManager(int maxAmount)
	{
		Host.Reset();
		// Host.Reset destroys the scheduler controllers, so the loader singleton must take its scheduler anew.
		typeof(RL.ResourceLoader).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
		Host.AssetProvider = (path, type) => path.StartsWith("Test/") ? Host.NewPrefab(path) : null;
		ResourceManager manager = new ResourceManager();
		manager.RegisterStorage(PrefabType, new PrefabLoader(), maxAmount);
		return manager;
	}

	static PrefabLoaderParams Prefab(string path)
	{
		return new PrefabLoaderParams() { PrefabPath = path };
	}

	[Fact]
	public void PrefabIsCreatedThroughItsLoaderFoundByParamsAndFlushed()
	{
		ResourceManager manager = NewManager(0);
		BaseResourceParams created = null;
		manager.Create(Prefab("Test/ball"), p => created = p);

		Assert.True(Host.RunUntil(() => created != null, 50));
		GameObject ball = (GameObject)manager.GetLatest(Prefab("Test/ball"));
		Assert.True(manager.Contains(Prefab("Test/ball")));
		Assert.Equal("Test/ball(Clone)", ball.name);
		Assert.False(ball.activeSelf);
		Assert.Equal("Prefab_Test/ball", manager.GetAllParams(PrefabType)[0].GetUniqueId());
		Assert.True(RL.ResourceLoader.Instance.IsLoaded("Test/ball|0"));

		int flushed = 0;
		manager.Flush(PrefabType, t => flushed = t);
		Assert.True(Host.RunUntil(() => flushed == PrefabType && ball == null, 50));
		Assert.Equal(0, manager.StorageSize(PrefabType));
		Assert.False(RL.ResourceLoader.Instance.IsLoaded("Test/ball|0"));
		Host.AssetProvider = null;
	}

	[Fact]
	public void StorageOverItsLimitDestroysTheOldestResource()
	{
		ResourceManager manager = NewManager(1);
		int done = 0;
		manager.Create(Prefab("Test/old"), p => done++);
		Assert.True(Host.RunUntil(() => done == 1, 50));
		GameObject old = (GameObject)manager.GetLatest(PrefabType);
		manager.Create(Prefab("Test/new"), p => done++);

		Assert.True(Host.RunUntil(() => done == 2 && manager.StorageSize(PrefabType) == 1 && old == null, 50));
		Assert.False(manager.Contains(Prefab("Test/old")));
		Assert.Equal("Test/new(Clone)", ((GameObject)manager.GetLatest(PrefabType)).name);
		Assert.False(RL.ResourceLoader.Instance.IsLoaded("Test/old|0"));
		Host.AssetProvider = null;
	}

	// A load scheduled on the loader's scheduler and a synchronous load of the same name before the scheduled one has
	// run: the synchronous load gives the resource at once and keeps it when the queued task runs after it (no script
	// throws), and the loader goes on with a load scheduled next.
	[Fact]
	public void SynchronousLoadOfAQueuedNameKeepsTheLoaderWorking()
	{
		NewManager(0);
		RL.ResourceLoader loader = RL.ResourceLoader.Instance;
		Assert.Equal(RL.ResourceLoader.LoadError.LoadScheduled, loader.Load(new RL.LoadRequest("Test/ball")));
		GameObject now = loader.Load<GameObject>("Test/ball");
		Assert.NotNull(now);
		for (int i = 0; i < 5; i++)
			Host.Frame();

		Object later = null;
		RL.LoadRequest next = new RL.LoadRequest("Test/other");
		next.OnLoadComplete += r => later = r;
		Assert.Equal(RL.ResourceLoader.LoadError.LoadScheduled, loader.Load(next));
		Assert.True(Host.RunUntil(() => later != null, 50));
		Assert.Null(Host.LastException);
		Assert.Same(now, loader.GetResourceByUid(RL.ResourceLoaderUtils.GetResourceUid("Test/ball")));
		Host.AssetProvider = null;
	}
}
