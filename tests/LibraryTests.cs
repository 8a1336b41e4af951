/*
 * Exercises the Act timing classes, EventManager and the two pools directly, with no scene. Each
 * act test starts acts, advances time with PlayerLoop.Run and reads the Time.time values a NoteAct
 * records, so delays and finish order can be checked against numbers. xUnit makes a new instance
 * for each fact, so the constructor's PlayerLoop.Clear runs before every one.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The timed actions, the event hub and the pools, used as a caller uses them.
/// </summary>
public class LibraryTests
{
    /// <summary>A leaf act that notes when it plays and finishes at once.</summary>
    class NoteAct : Act
    {
        /// <summary>
        /// One Time.time entry per call to Play, so its count says how often the act played.
        /// </summary>
        public readonly List<float> playedAt = new List<float>();

        /// <summary>
        /// Finishing in the same call makes a leaf take no time beyond its delay, so a parent's
        /// timing comes from the delays alone.
        /// </summary>
        public override void Play()
        {
            base.Play();
            playedAt.Add(Time.time);
            Finish();
        }
    }

    static NoteAct Leaf(float delay)
    {
        var act = new NoteAct();
        act.SetDely(delay);
        return act;
    }

    public LibraryTests()
    {
        PlayerLoop.Clear();
    }

    [Fact]
    public void ADelayedActPlaysOnceAfterItsDelay()
    {
        NoteAct act = Leaf(0.5f);
        float start = Time.time;
        act.BeginPlay();

        // 0.4 s is short of the 0.5 s delay; by 1.4 s the act has played once and no more.
        PlayerLoop.Run(0.4f);
        Assert.Empty(act.playedAt);
        PlayerLoop.Run(1f);
        Assert.Single(act.playedAt);
        Assert.InRange(act.playedAt[0] - start, 0.5f, 0.55f);
    }

    [Fact]
    public void ASerialPlaysItsChildrenInTurnEachAfterItsDelayAndThenFinishes()
    {
        NoteAct first = Leaf(0.2f), second = Leaf(0.4f);
        var serial = new ActSerial();
        serial.SetDely(0.2f);
        serial.AddChildAct(new List<Act> { first, second });
        bool finished = false;
        serial.SetFinishCallBack(act => finished = true);
        float start = Time.time;
        serial.BeginPlay();

        // The serial's 0.2 s delay plus first's 0.2 s puts first at 0.4 s; second waits its 0.4 s
        // after first finishes, so it is due at 0.8 s: after 0.7 s but before 1.2 s, when the
        // serial has finished too.
        PlayerLoop.Run(0.7f);
        Assert.InRange(first.playedAt[0] - start, 0.4f, 0.45f);
        Assert.Empty(second.playedAt);
        Assert.False(finished);
        PlayerLoop.Run(0.5f);
        Assert.InRange(second.playedAt[0] - start, 0.8f, 0.9f);
        Assert.True(finished);
    }

    [Fact]
    public void AParallelFinishesWhenAllItsChildrenHave()
    {
        NoteAct quick = Leaf(0.1f), slow = Leaf(0.6f);
        var parallel = new ActParallel();
        parallel.AddChildAct(quick);
        parallel.AddChildAct(slow);
        bool finished = false;
        parallel.SetFinishCallBack(act => finished = true);
        parallel.BeginPlay();

        // Both children wait from the same start: quick plays at 0.1 s and slow at 0.6 s, so at
        // 0.3 s only quick has played, and by 0.8 s both have and the parallel has finished.
        PlayerLoop.Run(0.3f);
        Assert.Single(quick.playedAt);
        Assert.False(finished);
        PlayerLoop.Run(0.5f);
        Assert.Single(slow.playedAt);
        Assert.True(finished);
    }

    [Fact]
    public void StopHaltsWhatHasNotFinished()
    {
        NoteAct first = Leaf(0.1f), second = Leaf(0.5f);
        var serial = new ActSerial();
        serial.AddChildAct(first);
        serial.AddChildAct(second);
        serial.BeginPlay();
        PlayerLoop.Run(0.3f);

        // first played at 0.1 s; second would be due at 0.6 s, but the stop at 0.3 s keeps it from
        // ever playing and leaves the serial not playing.
        serial.Stop();
        PlayerLoop.Run(1f);

        Assert.Single(first.playedAt);
        Assert.Empty(second.playedAt);
        Assert.False(serial.m_playing);
    }

    [Fact]
    public void StopOrReleaseCancelsADelayedPlayEveryTime()
    {
        // Stop must cancel the pending 0.5 s play each time, including after a second BeginPlay,
        // and Release must cancel it as well.
        NoteAct stopped = Leaf(0.5f), released = Leaf(0.5f);
        stopped.BeginPlay();
        stopped.Stop();
        stopped.BeginPlay();
        stopped.Stop();
        released.BeginPlay();
        released.Release();

        PlayerLoop.Run(1f);
        Assert.Empty(stopped.playedAt);
        Assert.Empty(released.playedAt);
    }

    [Fact]
    public void AFinishedListPlaysAgainAndFinishesAgain()
    {
        var parallel = new ActParallel();
        parallel.AddChildAct(Leaf(0.1f));
        // A serial with no children still finishes, and both lists must finish again on a second
        // BeginPlay after finishing.
        var empty = new ActSerial();
        int parallelFinished = 0, emptyFinished = 0;
        parallel.SetFinishCallBack(act => parallelFinished++);
        empty.SetFinishCallBack(act => emptyFinished++);

        for (int i = 1; i <= 2; i++)
        {
            parallel.BeginPlay();
            empty.BeginPlay();
            PlayerLoop.Run(0.5f);
            Assert.Equal(i, parallelFinished);
            Assert.Equal(i, emptyFinished);
            Assert.False(parallel.m_playing);
            Assert.False(empty.m_playing);
        }
    }

    [Fact]
    public void ChildrenAreNotAddedOrRemovedWhilePlayingAndReleaseDetachesAndClears()
    {
        NoteAct child = Leaf(1f), late = Leaf(0f);
        var parallel = new ActParallel();
        parallel.AddChildAct(child);
        parallel.BeginPlay();
        PlayerLoop.Run(0.1f);

        // child is still waiting out its 1 s delay, so the list is playing, and these two calls
        // are expected to leave its children as they were.
        parallel.AddChildAct(late);
        parallel.RemoveChildAct(child);
        Assert.Equal(new List<Act> { child }, parallel.m_childAct);

        bool finished = false;
        parallel.SetFinishCallBack(act => finished = true);
        parallel.Release();
        Assert.Empty(parallel.m_childAct);
        Assert.False(parallel.m_playing);
        // After Release the child no longer reports to the list, so its finish does not reach the
        // list's new callback.
        child.Play();
        Assert.False(finished);
    }

    [Fact]
    public void EventManagerCallsEachHandlerOfAKeyInOrderUntilItIsUnregistered()
    {
        var calls = new List<string>();
        EventManager.EventHandler first = (sender, e) => calls.Add("first " + sender + " " + string.Join(",", e.eventArgs.args));
        EventManager.EventHandler second = (sender, e) => calls.Add("second " + e.type);
        EventManager.Instance.Register("score", first);
        EventManager.Instance.Register("score", second);

        // Handlers run in the order they were registered, each getting the sender, the pushed
        // values in e.eventArgs.args and the key in e.type.
        EventManager.Instance.PushEvent("score", "board", 3, "x");
        EventManager.Instance.UnRegister("score", first);
        EventManager.Instance.PushEvent("score", "board");
        EventManager.Instance.PushEvent("nobody listens", "board");
        EventManager.Instance.UnRegister("score", second);
        EventManager.Instance.PushEvent("score", "board");

        // Three calls: both handlers for the first push, only second for the next, and none after
        // the last UnRegister.
        Assert.Equal(new[] { "first board 3,x", "second score", "second score" }, calls);
    }

    class Pooled
    {
    }

    [Fact]
    public void ObjectPoolGivesBackTheLastReturnedObjectOrANewOne()
    {
        // The pool is static, so Pooled objects left from an earlier run are dropped first.
        Core.ObjectPool.ReleaseAll<Pooled>();
        Pooled a = new Pooled(), b = new Pooled();
        Core.ObjectPool.Return(a);
        Core.ObjectPool.Return(b);

        // Take gives the last returned object first (b, then a) and makes a new one once the pool
        // is empty.
        Assert.Same(b, Core.ObjectPool.Take<Pooled>());
        Assert.Same(a, Core.ObjectPool.Take<Pooled>());
        Pooled made = Core.ObjectPool.Take<Pooled>();
        Assert.NotSame(a, made);
        Assert.NotSame(b, made);

        Core.ObjectPool.Return(a);
        Core.ObjectPool.ReleaseAll<Pooled>();
        Assert.NotSame(a, Core.ObjectPool.Take<Pooled>());
    }

    [Fact]
    public void ObjectPoolListsComeBackCleared()
    {
        Core.ObjectPool.Return(new List<int> { 1, 2 });
        Core.ObjectPool.Return(new List<long> { 3 });

        // Lists returned with items come out of TakeListInt and TakeListLong empty.
        Assert.Empty(Core.ObjectPool.TakeListInt());
        Assert.Empty(Core.ObjectPool.TakeListLong());
    }

    [Fact]
    public void PoolManagerMakesItsPoolsUnderThePoolManagerObjectOnceAndReleaseDestroysThem()
    {
        // With no GameObject named PoolManager, Init makes no pools.
        PoolManager.Instance.Init();
        Assert.Null(PoolManager.Instance.ModelControler);

        GameObject root = new GameObject("PoolManager");
        PoolManager.Instance.Init();
        GameObjectPoolCtrl model = PoolManager.Instance.ModelControler;
        // A second Init keeps the same pools: still three children, in the order Model, Effect,
        // UI.
        PoolManager.Instance.Init();

        Assert.Same(model, PoolManager.Instance.ModelControler);
        Assert.Equal(3, root.transform.childCount);
        Assert.Equal(new[] { "Model", "Effect", "UI" }, new[] { 0, 1, 2 }.Select(i => root.transform.GetChild(i).name));

        PoolManager.Instance.Release();
        Assert.Equal(0, root.transform.childCount);
        Assert.Null(GameObject.Find("Model"));
        Assert.Null(PoolManager.Instance.UIControler);
    }
}
