/*
 * Runs small utilities inside the host frame loop: a min-heap, a weighted picker, a timer
 * coroutine, the state machine's hook order, manager singletons and object pools. Host.Frame and
 * Host.Frames advance the engine so coroutines and Start hooks run, and several assertions depend
 * on how many frames have passed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using UnityEngine;
using Xunit;

public enum DoorState { Closed, Open }

public class DoorMachine : FiniteStateMachine<DoorState>
{
	public List<string> Calls = new List<string>();

	IEnumerator Closed_Start() { Calls.Add("closed"); yield break; }
	/// <summary>
	/// Changing currentState inside a start hook does not cut the hook short: the expected log has
	/// "asked" right after "open", and "closed" only once the hook returns.
	/// </summary>
	void Open_Start() { Calls.Add("open"); currentState = DoorState.Closed; Calls.Add("asked"); }
	void Closed_Update() { Calls.Add("update"); }
	IEnumerator Closed_End() { Calls.Add("end"); yield break; }
}

public class UtilityTests
{
	[Fact]
	public void UtilitiesWorkUnderTheFrameLoop()
	{
		Harness.Fresh();
		// CompareTo in this order puts the smallest value at the root, so pops come out ascending
		// and the duplicate 1 appears twice.
		Heap<int> heap = new Heap<int>((a, b) => a.CompareTo(b));
		foreach (int n in new int[] { 5, 1, 4, 1, 9, 2 }) {
			heap.Insert(n);
		}
		List<int> popped = new List<int>();
		while (heap.Count > 0) {
			popped.Add(heap.PopRoot());
		}
		Assert.Equal(new int[] { 1, 1, 2, 4, 5, 9 }, popped);
		// An empty heap gives default(int), 0, instead of throwing.
		Assert.Equal(0, heap.PopRoot());

		Proportion proportion = new Proportion();
		// A zero weight is never chosen, so with only one other entry the pick is fixed.
		proportion.AddItem("never", 0);
		proportion.AddItem("always", 3);
		Assert.Equal("always", proportion.Select());
		Assert.Equal(Enumerable.Range(1, 12), Randoms.getRandoms());

		CoroutineTimer timer = new GameObject("timer").AddComponent<CoroutineTimer>();
		int updates = 0, completes = 0;
		timer.TimeUpdate += left => updates++;
		timer.TimeComplete += () => completes++;
		// One update fires at once. After the wait and the frames come a second update, the
		// TimeComplete event (+1) and the callback (+10), so completes reads 11.
		timer.Run(100, () => completes += 10);
		Assert.Equal(1, updates);
		Thread.Sleep(150);
		Host.Frames(65);
		Assert.Equal(2, updates);
		Assert.Equal(11, completes);
		Assert.False(timer.IsRunning);
		// Stopping before expiry suppresses completion, so completes stays at 11.
		timer.Run(100);
		timer.Stop();
		Host.Frames(70);
		Assert.Equal(11, completes);

		DoorMachine door = new GameObject("door").AddComponent<DoorMachine>();
		door.currentState = DoorState.Open;
		Host.Frame();
		// lastState keeps Open, the state just left, and the log holds no "end" entry.
		Assert.Equal(new string[] { "open", "asked", "closed", "update" }, door.Calls);
		Assert.Equal(DoorState.Open, door.lastState);
	}

	[Fact]
	public void ASecondManagerLeavesTheFirstInCharge()
	{
		Harness.StartGame();
		Controller controller = Controller.GetInstance();
		GameController game = GameController.GetInstance();
		GachaManager gacha = GachaManager.GetInstance();
		VFXPoolManager vfx = VFXPoolManager.GetInstance();
		BubbleManager bubbles = BubbleManager.GetInstance();
		// The copies on Second must not replace the instances StartGame made.
		GameObject second = new GameObject("Second");
		second.AddComponent<Controller>();
		second.AddComponent<GameController>();
		second.AddComponent<GachaManager>();
		second.AddComponent<VFXPoolManager>();
		second.AddComponent<BubbleManager>();
		Assert.Same(controller, Controller.GetInstance());
		Assert.Same(game, GameController.GetInstance());
		Assert.Same(gacha, GachaManager.GetInstance());
		Assert.Same(vfx, VFXPoolManager.GetInstance());
		Assert.Same(bubbles, BubbleManager.GetInstance());
	}

	[Fact]
	public void PoolsReuseTheirObjects()
	{
		Harness.Fresh();
		GameObject prefab = new GameObject("Rock");
		prefab.SetActive(false);
		ObjectPool pool = new GameObject("pool").AddComponent<ObjectPool>();
		pool.objectPrefabs = new GameObject[] { prefab };
		pool.amountToBuffer = new int[] { 1 };
		Host.Frame();
		GameObject first = pool.GetObjectForType("Rock", true);
		Assert.True(first.activeSelf);
		// With the one buffered Rock taken, passing true yields null, while passing false makes a
		// new object.
		Assert.Null(pool.GetObjectForType("Rock", true));
		Assert.Equal("Rock", pool.GetObjectForType("Rock", false).name);
		pool.PoolObject(first);
		Assert.False(first.activeSelf);
		// PoolObject deactivates the object and takes it back, so the next get hands out the same
		// one.
		Assert.Same(first, pool.GetObjectForType("Rock", true));

		GameObject burst = new GameObject("Burst");
		burst.AddComponent<ParticleSystem>();
		VFXPoolManager vfx = new GameObject("vfx").AddComponent<VFXPoolManager>();
		vfx.DirtBurst = burst;
		GameObject bubbleView = new GameObject("Bubble");
		new GameObject("Label").transform.parent = bubbleView.transform;
		bubbleView.transform.Find("Label").gameObject.AddComponent<UILabel>();
		bubbleView.AddComponent<PointsBubble>();
		GameObject tokenView = new GameObject("Token");
		tokenView.AddComponent<TokenBubble>();
		BubbleManager bubbles = new GameObject("bubbles").AddComponent<BubbleManager>();
		bubbles.ScorePrefab = bubbleView;
		bubbles.TokenPrefab = tokenView;
		Host.Frame();
		for (int i = 0; i < 11; i++) {
			vfx.TriggerDirt(new Vector3(i, 0, 0), Quaternion.identity);
			bubbles.CreateScoreBubble(10, new Vector3(i, 0, 0), 0, 0, 2);
		}
		List<ParticleSystem> live = Host.Objects.Where(o => o.name == "Burst(Clone)").Select(o => o.GetComponent<ParticleSystem>()).ToList();
		// Eleven triggers leave ten bursts, and the first clone sits at x = 10, so the eleventh
		// trigger reused an existing instance.
		Assert.Equal(10, live.Count);
		Assert.Equal(10f, live[0].transform.localPosition.x);
		List<UILabel> labels = Host.Objects.Where(o => o.name == "Label" && o.transform.parent.name == "Bubble(Clone)").Select(o => o.GetComponent<UILabel>()).ToList();
		// Points 10 with last argument 2 show as 20.
		Assert.Equal("20", labels[0].text);
		int called = 0;
		bubbles.CreatePrizeBubble(Vector3.zero, () => called++);
		Host.Frames(40);
		Assert.Equal(1, called);
		// After 40 frames the prize callback has run once and the reused burst is inactive.
		Assert.False(live[0].gameObject.activeSelf);
	}
}
