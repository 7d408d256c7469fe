/*
 * Checks the object pools and the older stone generator by building small levels through
 * Engine.levels, loading them with Play.Load and stepping one frame so the components start. Each
 * test then drives the pools or the generator directly and inspects the active objects through
 * Play.All.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PoolTests
{
	[Fact]
	public void OlderGeneratorLaysTenOfItsSixteenStoneOpeningQueue()
	{
		Engine.levels["old"] = () =>
		{
			Levels.BuildGame();
			// The scene's StoneGenerator is destroyed so that only StoneGeneratorCopy lays stones,
			// and the count of ten is its own.
			Object.Destroy(Object.FindObjectOfType<StoneGenerator>().gameObject);
			new GameObject("StoneGeneratorCopy").AddComponent<StoneGeneratorCopy>();
		};
		Play.Load("old");
		Engine.Step();
		MonoBehaviour[] laid = Play.All<MonoBehaviour>()
			.Where(s => s is NormalStoneController || s is FragileStoneController || s is MovingStoneController || s is TrapStoneController)
			.OrderBy(s => s.transform.position.y).ToArray();
		Assert.Equal(10, laid.Length);
		Assert.All(laid.Take(4), s => Assert.IsType<NormalStoneController>(s));
		Assert.IsType<FragileStoneController>(laid[4]);
		Assert.IsType<MovingStoneController>(laid[8]);

		// Entry 12 opens the queue's trap group; the stones that go next lay entries 10, 11, 12.
		for (int n = 0; n < 3; n++) StoneGeneratorCopy.current.SendMessage("StoneInvisible");
		Assert.Single(Play.All<TrapStoneController>());
	}

	[Fact]
	public void PoolPrewarmsHandsOutAnInactiveCopyAndGrowsOnlyWhenAllowed()
	{
		GameObject prefab = new GameObject("Thing").KeepOutOfScene();
		NormalStonePooler pool = null;
		Engine.levels["pool"] = () =>
		{
			pool = new GameObject("Pool").AddComponent<NormalStonePooler>();
			pool.pooledObject = prefab;
			// With pooledAmount 2 and no growth, the pool holds exactly two copies: the third
			// request with both active returns null.
			pool.pooledAmount = 2;
			pool.willGrow = false;
		};
		Play.Load("pool");
		Engine.Step();
		Assert.Same(NormalStonePooler.current, pool);
		GameObject first = pool.GetPooledObject();
		Assert.False(first.activeSelf);
		// An inactive copy stays available, so asking twice without activating it hands back the
		// same object.
		Assert.Same(first, pool.GetPooledObject());
		first.SetActive(true);
		GameObject second = pool.GetPooledObject();
		Assert.NotSame(first, second);
		second.SetActive(true);
		Assert.Null(pool.GetPooledObject());

		pool.willGrow = true;
		GameObject grown = pool.GetPooledObject();
		// A grown copy is named as an Instantiate clone and comes back already active, unlike the
		// prewarmed ones.
		Assert.Equal("Thing(Clone)", grown.name);
		Assert.True(grown.activeSelf);
		first.SetActive(false);
		// Deactivating an object returns it to the pool, and it is found again before any later
		// copy.
		Assert.Same(first, pool.GetPooledObject());
	}

	[Fact]
	public void MultiplePoolFillsItselfWithRandomPicksOfItsPrefabs()
	{
		Engine.levels["trees"] = () =>
		{
			TreeLeftPooler pool = new GameObject("Trees").AddComponent<TreeLeftPooler>();
			pool.pooledObject = new[] { new GameObject("Oak").KeepOutOfScene(), new GameObject("Pine").KeepOutOfScene() };
			pool.willGrow = false;
		};
		Play.Load("trees");
		Engine.Step();
		TreeLeftPooler trees = TreeLeftPooler.current;
		// Each pick is activated so the next call cannot return it; Play.Load fixes the random
		// seed at 1, so the mix of Oak and Pine is repeatable.
		string[] names = Enumerable.Range(0, 20).Select(n => { GameObject go = trees.GetPooledObject(); go.SetActive(true); return go.name; }).ToArray();
		Assert.Equal(new[] { "Oak(Clone)", "Pine(Clone)" }, names.Distinct().OrderBy(n => n));
		// A twenty-first request returns null, so without growth this pool held exactly twenty
		// objects.
		Assert.Null(trees.GetPooledObject());
	}
}
