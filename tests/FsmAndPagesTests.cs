/*
 * Checks the actor state machine's call order on transitions and the page switching menus use, by
 * building states and pages directly. The "engine" collection runs its test classes one at a time
 * because they share engine state.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Tests
{
	using Xunit;

	[CollectionDefinition("engine", DisableParallelization = true)]
	public class EngineCollection { }

	/// <summary>The state machine the actors run on, and the page switching every menu runs on.</summary>
	[Collection("engine")]
	public class FsmAndPagesTests
	{
		[Fact]
		public void OldStateExitsBeforeTheNewEntersAndAnUnknownNameChangesNothing()
		{
			List<string> calls = new List<string>();
			FsmDiagram fsm = new FsmDiagram();
			fsm.AddState(new State(EFsmState.Idle, () => calls.Add("idle enter"), () => calls.Add("idle update"), () => calls.Add("idle exit")));
			fsm.AddState(new State(EFsmState.Run, () => calls.Add("run enter"), () => calls.Add("run update"), () => calls.Add("run exit")));

			fsm.ChangeStateTo(EFsmState.Idle);
			fsm.Update_();
			fsm.ChangeStateTo(EFsmState.Run);
			Assert.Equal(new[] { "idle enter", "idle update", "idle exit", "run enter" }, calls);
			// The state left by the change is kept as the previous state.
			Assert.Equal(EFsmState.Idle, fsm.GetPreState().m_name);

			calls.Clear();
			// Jump was never added, so the change runs no callbacks and Run stays current.
			fsm.ChangeStateTo(EFsmState.Jump);
			Assert.Empty(calls);
			Assert.True(fsm.IsInState(EFsmState.Run));
		}

		[Fact]
		public void PagesSwitchByNameAndBackToThePreviousPage()
		{
			// Clears objects left by earlier tests so only these two pages exist.
			Engine.Reset();
			Page first = new GameObject("first").AddComponent<Page>();
			first.m_pageName = "FsmTestFirst";
			first.m_enabledAtFirst = true;
			Page second = new GameObject("second").AddComponent<Page>();
			second.m_pageName = "FsmTestSecond";
			// One step lets each page apply its starting flag: only the first is shown.
			Engine.Step();
			Assert.True(first.gameObject.active);
			Assert.False(second.gameObject.active);

			Assert.True(first.SwitchPageTo("FsmTestSecond"));
			// The switch shows the target; hiding the old page is a separate call.
			first.SetEnabled(false);
			Assert.True(second.gameObject.active);
			Assert.Same(second, UiManager.Singleton().GetCurrentPage());

			second.OnBackButton();
			Assert.True(first.gameObject.active);
			Assert.False(second.gameObject.active);
			Assert.False(first.SwitchPageTo("NoSuchPage"));
		}
	}
}
