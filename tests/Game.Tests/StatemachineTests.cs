/*
 * Runs one GameObjectController asset under GameObjectRuntime components on objects that also
 * carry an Animator, and steps the frame loop to check the results. The checks cover the runtime's
 * transitions, its actions that read and write the Animator, its per-runtime parameters and their
 * restore from saved records, the Animator's own state behaviours, and a menu that sets an
 * animator trigger when it becomes current. Each test builds its own objects after the frame loop
 * has been reset.
 */
using System.Collections.Generic;
using System.Linq;
using elbeRo.GameObjectStateMachine;
using elbeRo.Statemachine;
using elbeRo.Statemachine.Conditions;
using elbeRo.UI.Menu;
using elbeRo.UI.Transition;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The studio's statemachine: a GameObjectController from src/Resources run by GameObjectRuntimes, its Animator
/// actions, the Animator's StateMachineBehaviours, and a menu's animator transition.
/// </summary>
public class StatemachineTests
{
	/// <summary>
	/// Resources path of the controller asset shared by most tests here.
	/// </summary>
	const string Asset = "GameObjectStateMachines/Animated";

	/// <summary>
	/// xUnit makes a new instance for every test, so this reset runs before each one.
	/// </summary>
	public StatemachineTests()
	{
		FrameLoop.Reset();
	}

	/// <summary>An object with an Animator of the Animated controller, run by a GameObjectRuntime of the asset.</summary>
	static GameObjectRuntime Spawn(string name, GameObjectController asset)
	{
		var go = Scene.Root(name);
		var animator = go.AddComponent<Animator>();
		// Both runtime and asset rely on the Animated controller's parameters and states, such as
		// Speed, Idle and Wave.
		animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animators/Animated");
		animator.avatar = Resources.Load<Avatar>("Avatars/Animated");
		// The object is activated only after the runtime and Animator are in place.
		var host = Scene.Add<GameObjectRuntime>(go, "controller", asset);
		Scene.Activate(go);
		return host;
	}

	[Fact]
	public void RuntimeEntersTheDefaultStateAndTakesATransitionOnceItsTriggerIsSet()
	{
		var asset = Resources.Load<GameObjectController>(Asset);
		var host = Spawn("Animated", asset);
		var runtime = host.Runtime;
		var controller = runtime.Controller;
		var animator = host.GetComponent<Animator>();
		// Right after spawning, the Animator's Speed is already 1.5, the same value the asset's
		// Speed parameter still holds at the end of this test.
		Assert.Equal(1.5f, animator.GetFloat("Speed"));

		// Idle is updated while its transition waits.
		animator.SetFloat("Speed", 3f);
		FrameLoop.Step();
		// While in Idle, the state's update copies the Animator's Speed into SpeedRead.
		Assert.Equal(3f, controller.GetFloat("SpeedRead"));
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Idle"));

		var entered = new List<string>();
		runtime.OnStateEnter += (r, state, last) => entered.Add(last.UniqueName + " > " + state.UniqueName);
		controller.SetTrigger("Greet");
		FrameLoop.Step();
		Assert.Equal(new[] { "Idle > Wave" }, entered);
		// The trigger reads as false once the transition has consumed it.
		Assert.False(controller.GetBool("Greet"));
		Assert.True(animator.GetCurrentAnimatorStateInfo(0).IsName("Wave"));

		// Idle was exited: its update reads no more.
		animator.SetFloat("Speed", 5f);
		FrameLoop.Step();
		// SpeedRead stays at 3 even though the Animator now has 5, because Idle's update no longer
		// runs.
		Assert.Equal(3f, controller.GetFloat("SpeedRead"));
		// Wave takes no further transition on this step.
		Assert.Single(entered);

		host.gameObject.Destroy();
		FrameLoop.Step();
		Assert.False(runtime);
		// The 3 and 5 written to the Animator never reach the asset's own Speed value.
		Assert.Equal(1.5f, asset.GetParameter("Speed").FloatValue);
	}

	[Fact]
	public void AnimatorActionsWriteAndReadTheAnimator()
	{
		var host = Spawn("Animated", Resources.Load<GameObjectController>(Asset));
		var controller = host.Runtime.Controller;
		var animator = host.GetComponent<Animator>();
		Assert.True(animator.GetBool("Grounded"));
		Assert.Equal(2, animator.GetInteger("Jumps"));
		Assert.Same(animator.avatar, controller.GetObject("Avatar"));
		// PlayingState holds the full-path hash of the Animator's current state, here Base
		// Layer.Idle.
		Assert.Equal(Animator.StringToHash("Base Layer.Idle"), controller.GetInt("PlayingState"));

		// Greet takes the runtime to Wave at the next update.
		controller.SetTrigger("Greet");
		animator.SetTrigger("Wave");
		animator.SetBool("Grounded", false);
		animator.SetInteger("Jumps", 7);
		FrameLoop.Step();
		Assert.True(animator.GetBool("Wave"));
		// The Animator state follows the runtime into Wave within the same step.
		Assert.Equal(Animator.StringToHash("Base Layer.Wave"), controller.GetInt("PlayingState"));
		// GroundedRead and JumpsRead show the Animator values that were set before the step.
		Assert.False(controller.GetBool("GroundedRead"));
		Assert.Equal(7, controller.GetInt("JumpsRead"));
	}

	[Fact]
	public void RuntimesOfOneControllerKeepTheirParametersAndARecordRestoresThem()
	{
		var asset = Resources.Load<GameObjectController>(Asset);
		var first = Spawn("First", asset).Runtime.Controller;
		var second = Spawn("Second", asset).Runtime.Controller;
		first.SetFloat("Speed", 4f);
		first.SetBool("Grounded", false);
		first.SetInt("Jumps", 9);
		// The second runtime keeps its 1.5, so runtimes of one asset do not share parameter
		// values.
		Assert.Equal(1.5f, second.GetFloat("Speed"));
		Assert.Equal("First", first.GetObject("Self").name);
		Assert.Equal("Second", second.GetObject("Self").name);

		// Saves one ParameterRecord per parameter of the first runtime, then stores the first
		// record's object value as the first object.
		var records = Enumerable.Range(0, first.ParameterCount).Select(i => new ParameterRecord(first.GetSerializedParameter(i))).ToArray();
		records[0].objectValue = first.GetObject("Self");
		PlayerPrefsManager.SetObject("Parameters", records);
		// Reads the records back from PlayerPrefsManager, with null as the default, and applies
		// them to the second runtime.
		second.InitializeParameters(PlayerPrefsManager.GetObject<ParameterRecord[]>("Parameters", null));
		Assert.Equal(4f, second.GetFloat("Speed"));
		Assert.False(second.GetBool("Grounded"));
		Assert.Equal(9, second.GetInt("Jumps"));
		// Even after the restore, Self in the second runtime still names its own object.
		Assert.Equal("Second", second.GetObject("Self").name);
	}

	[Fact]
	public void StateMachineBehavioursRunAsTheAnimatorEntersAndLeavesTheirStates()
	{
		var go = Scene.Root("Animated");
		// The object is already active when the Animator is added.
		Scene.Activate(go);
		var animator = go.AddComponent<Animator>();
		animator.runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Animators/Animated");
		Assert.True(animator.GetBool("Resting"));
		Assert.Equal(0.5f, animator.GetFloat("Blend"));
		Assert.Equal(3, animator.GetInteger("Variant"));
		Assert.True(animator.GetBool("Blink"));
		Assert.False(animator.GetBool("Yawn"));

		// The Wave state's behaviours run inside Play itself, with no frame step. Resting is
		// cleared, Land is set, a child sound starts Audio/Wave, and Sparkle is shown.
		animator.Play("Wave");
		Assert.False(animator.GetBool("Resting"));
		Assert.True(animator.GetBool("Land"));
		var sound = go.GetComponentInChildren<AudioObjectComponent>();
		Assert.Same(Resources.Load<AudioObject>("Audio/Wave"), sound.CurrentAudioObject);
		var source = sound.GetComponent<AudioSource>();
		Assert.True(source.isPlaying);
		var sparkle = go.transform.Find("Sparkle").gameObject;
		Assert.True(sparkle.activeInHierarchy);

		animator.Play("Idle");
		// Leaving Wave stops the sound and hides Sparkle, and Sparkle is moved out from under this
		// object.
		Assert.False(source.isPlaying);
		Assert.False(sparkle.activeSelf);
		Assert.NotSame(go.transform, sparkle.transform.parent);
		Assert.False(animator.GetBool("Land"));
	}

	[Fact]
	public void MenuWithATriggerAnimatorTransitionSetsItsTriggerWhenSwitchedTo()
	{
		var menus = Scene.Root("MenuManager");
		Scene.Add<MenuManager>(menus, "startMenu", "First");
		Scene.Add<Menu>(Scene.Child(menus, "First"));
		// The Animator and transition sit on a Panel child of the Second menu, not on the menu
		// object itself.
		var panel = Scene.Child(Scene.Child(menus, "Second"), "Panel");
		Scene.Add<Menu>(panel.transform.parent.gameObject);
		var animator = panel.AddComponent<Animator>();
		Scene.Add<TriggerAnimatorTransition>(panel, "parameterName", "Show", "time", 0.1f);
		Scene.Activate(menus);
		FrameLoop.Step();
		// The trigger is not set while Second is not the current menu.
		Assert.False(animator.GetBool("Show"));

		MenuManager.Instance.ActivateMenu("Second");
		// Half a second of loop time covers the transition's 0.1 time.
		FrameLoop.Run(0.5f);
		Assert.Equal("Second", MenuManager.Instance.CurrentMenu.name);
		Assert.True(animator.GetBool("Show"));
	}
}
