using System.Collections.Generic;
using Beldatia.AI;
using UnityEngine;
using Xunit;

public class StateMachineTests : GameTest
{
	static readonly List<string> Log = new List<string>();

	class Rec : State
	{
		public override void Enter() { Log.Add(Name + ".Enter"); }
		public override void Exit() { Log.Add(Name + ".Exit"); }
		public override void Update() { Log.Add(Name + ".Update"); }
	}

	class RecInitial : Initial
	{
		public override void Enter() { Log.Add(Name + ".Enter"); }
		public override void Exit() { Log.Add(Name + ".Exit"); }
	}

	class Watcher : Rec
	{
		public override void Update() { Log.Add(Name + (m_state_machine.IsEventFired("nope") ? ".saw" : ".missed")); }
	}

	class Gate : Condition
	{
		public bool Open;
		public override bool checkCondition() { return Open; }
	}

	readonly StateMachine sm = new StateMachine();

	public StateMachineTests()
	{
		Host.Reset();
		Log.Clear();
	}

	T Add<T>(string name, State parent = null) where T : State, new()
	{
		var s = new T();
		sm.AddState(name, s);
		if (parent != null) s.SetParent(parent);
		return s;
	}

	void Begin(State s)
	{
		sm.Init(s);
		Log.Clear();
	}

	[Fact]
	public void EventTransition_ExitsOldThenEntersNew()
	{
		var a = Add<Rec>("A");
		var b = Add<Rec>("B");
		a.AddTransition(b, "go");
		Begin(a);

		Assert.True(sm.PushEvent("go"));
		Assert.Equal(new[] { "A.Exit", "B.Enter" }, Log);
		Assert.False(sm.IsActiveState(a));
		Assert.True(sm.IsActiveState(b));
	}

	[Fact]
	public void UnmatchedEvent_IsDropped_ButSeenUntilEndOfNextUpdate()
	{
		var a = Add<Watcher>("A");
		a.AddTransition(Add<Rec>("B"), "go");
		Begin(a);

		Assert.False(sm.PushEvent("nope"));
		Assert.Empty(Log);
		Assert.True(sm.IsActiveState(a));
		Assert.True(sm.IsEventFired("nope"));

		sm.Update();
		Assert.Equal(new[] { "A.saw" }, Log);
		Assert.False(sm.IsEventFired("nope"));
	}

	[Fact]
	public void FalseCondition_BlocksTransition()
	{
		var a = Add<Rec>("A");
		var b = Add<Rec>("B");
		var gate = new Gate();
		a.AddTransition(b, "go", gate);
		Begin(a);

		Assert.False(sm.PushEvent("go"));
		Assert.Empty(Log);
		Assert.True(sm.IsActiveState(a));

		gate.Open = true;
		Assert.True(sm.PushEvent("go"));
		Assert.True(sm.IsActiveState(b));
	}

	[Fact]
	public void EnteringParent_EntersInitialChildDown()
	{
		var p = Add<Rec>("P");
		var other = Add<Rec>("Other", p);
		var child = Add<RecInitial>("Child", p);
		var grandchild = Add<RecInitial>("Grandchild", child);

		sm.Init("P");

		Assert.Equal(new[] { "P.Enter", "Child.Enter", "Grandchild.Enter" }, Log);
		Assert.False(sm.IsActiveState(other));
		Assert.True(sm.IsActiveState(grandchild));
	}

	[Fact]
	public void LeavingParent_ExitsActiveChildrenFirst()
	{
		var p = Add<Rec>("P");
		var child = Add<RecInitial>("Child", p);
		var grandchild = Add<RecInitial>("Grandchild", child);
		p.AddTransition(Add<Rec>("B"), "go");
		Begin(p);

		Assert.True(sm.PushEvent("go"));
		Assert.Equal(new[] { "Grandchild.Exit", "Child.Exit", "P.Exit", "B.Enter" }, Log);
		Assert.False(sm.IsActiveState(child));
		Assert.False(sm.IsActiveState(grandchild));
	}

	[Fact]
	public void ParentToChildAndBack_EntersEachStateOnce()
	{
		var p = Add<Rec>("P");
		Add<RecInitial>("First", p);
		var child = Add<Rec>("Child", p);
		p.AddTransition(child, "down");
		child.AddTransition(p, "up");
		Begin(p);

		Assert.True(sm.PushEvent("down"));
		Assert.Equal(new[] { "Child.Enter" }, Log);                     // the parent stays, not entered twice
		Log.Clear();
		Assert.True(sm.PushEvent("up"));
		Assert.Contains("P.Enter", Log);
		Assert.True(sm.IsActiveState(p));                                // left and entered again
	}

	[Fact]
	public void EmptyEventTransition_FiresRightAfterEnter()
	{
		var a = Add<Rec>("A");
		var b = Add<Rec>("B");
		a.AddTransition(b, "");

		sm.Init(a);

		Assert.Equal(new[] { "A.Enter", "A.Exit", "B.Enter" }, Log);
		Assert.False(sm.IsActiveState(a));
		Assert.True(sm.IsActiveState(b));
	}

	[Fact]
	public void ParallelState_EntersAllSubstates()
	{
		var par = Add<ParallelState>("Par");
		var left = Add<Rec>("Left");
		var right = Add<Rec>("Right");
		par.AddSubstate(left);
		par.AddSubstate(right);

		sm.Init(par);

		Assert.Equal(new[] { "Left.Enter", "Right.Enter" }, Log);
		Assert.True(sm.IsActiveState(par));
	}

	[Fact]
	public void InitWithUnknownName_EntersNothing()
	{
		var a = Add<Rec>("A");

		sm.Init("Missing");
		sm.Update();

		Assert.Empty(Log);
		Assert.False(sm.IsActiveState(a));
	}
}
