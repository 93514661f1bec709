/*
 * Checks single game components in an empty scene: each test starts with Play.Start(null), builds
 * objects by hand, and advances time by frames with Host.Step or by simulated seconds with
 * Host.Run. Most checks depend on frame timing, because a component's Start, a deferred Destroy or
 * a queued animator trigger only shows after a step. The helper builders step once themselves, so
 * each test begins after start-up. Messages are checked by reading the run's log in Play.Output.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using RogoDigital.Lipsync;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests
{
	/// <summary>
	/// Passes when the two vectors lie within 0.001 of each other; on failure the message shows
	/// both.
	/// </summary>
	static void Near(Vector3 e, Vector3 a) { Assert.True((e - a).magnitude < 1e-3f, e + " != " + a); }

	static Animator Figure(AvatarState.AvatarType type, out AvatarState state)
	{
		Play.Start(null);
		GameObject figure = new GameObject("Figure");
		Animator animator = Scenes.Add<Animator>("Model", figure.transform);
		state = figure.AddComponent<AvatarState>();
		state.avatar = type;
		// By the time the avatar type is set, the animator on the child "Model" has already
		// received Idle. The list is cleared after one step so that each test sees only its own
		// triggers.
		Assert.Equal(new[] { "Idle" }, animator.triggers);
		Host.Step();
		animator.triggers.Clear();
		return animator;
	}

	[Fact]
	public void ChangedStateFiresItsTriggerOnceOnTheNextFrame()
	{
		Animator animator = Figure(AvatarState.AvatarType.ROBOT, out AvatarState state);
		state.state = AvatarState.AvatarStateType.FLYING;
		// Setting the state fires nothing at once; after two steps the trigger has fired exactly
		// once.
		Assert.Empty(animator.triggers);
		Host.Step();
		Host.Step();
		Assert.Equal(new[] { "Flying" }, animator.triggers);
	}

	[Fact]
	public void EnableReplaysTheLastStateAndNoneFallsBackToIdle()
	{
		Animator animator = Figure(AvatarState.AvatarType.UFO, out AvatarState state);
		state.state = AvatarState.AvatarStateType.OPEN;
		Host.Step();
		state.gameObject.SetActive(false);
		state.gameObject.SetActive(true);
		state.state = AvatarState.AvatarStateType.NONE;
		Host.Step();
		// Re-enabling the object replays the last state, Open, and NONE then falls back to Idle.
		Assert.Equal(new[] { "Open", "Open", "Idle" }, animator.triggers);
	}

	[Fact]
	public void StateSetBeforeTheFirstStartIsApplied()
	{
		Play.Start(null);
		GameObject figure = new GameObject("Figure");
		figure.SetActive(false);
		Animator animator = Scenes.Add<Animator>("Model", figure.transform);
		figure.AddComponent<AvatarState>().state = AvatarState.AvatarStateType.FLYING;
		figure.SetActive(true);
		GameObject other = new GameObject("Other");
		Animator otherAnimator = Scenes.Add<Animator>("Model", other.transform);
		other.AddComponent<AvatarState>().state = AvatarState.AvatarStateType.OPEN;
		Host.Step();
		Host.Step();
		// The figure was inactive when FLYING was set, so it never fires the start-up Idle. The
		// active figure beside it gets Idle, then Open.
		Assert.Equal(new[] { "Flying" }, animator.triggers);
		Assert.Equal(new[] { "Idle", "Open" }, otherAnimator.triggers);
	}

	[Theory]
	[InlineData(AvatarState.AvatarType.PARROT)]
	[InlineData(AvatarState.AvatarType.ROBOT)]
	[InlineData(AvatarState.AvatarType.UFO)]
	[InlineData(AvatarState.AvatarType.MONSTER)]
	public void EveryFigureMapsEachStateToItsTrigger(AvatarState.AvatarType type)
	{
		Animator animator = Figure(type, out AvatarState state);
		// Calls switchStateTo for every enum value in value order; seven triggers come out, the
		// first two both Idle, for every figure type.
		foreach (AvatarState.AvatarStateType s in System.Enum.GetValues<AvatarState.AvatarStateType>()) state.switchStateTo(s);
		Assert.Equal(new[] { "Idle", "Idle", "Flying", "Question", "Open", "Closed", "Appearing" }, animator.triggers);
	}

	static BottomPanelCoin Panel()
	{
		Play.Start(null);
		BottomPanelCoin panel = Scenes.Add<BottomPanelCoin>("BottomPanel");
		// Fills the fields ufoImage, ufoImageGrey and so on by reflection, each with a blank
		// sprite named stem plus suffix, for example "robotGrey", so the coin shown can be read
		// off its name.
		foreach (string f in new[] { "ufo", "monster", "parrot", "robot", "memory" })
			foreach (string g in new[] { "", "Grey" })
				typeof(BottomPanelCoin).GetField(f + "Image" + g).SetValue(panel, Scenes.Blank(f + g));
		panel.coinImage = Scenes.Add<Image>("Coin", panel.transform, false);
		panel.text = Scenes.Add<Text>("Hint", panel.transform);
		Host.Step();
		return panel;
	}

	[Fact]
	public void CoinShowsThenTheScanTipReturns()
	{
		BottomPanelCoin panel = Panel();
		string tip = panel.text.text;
		Assert.StartsWith("Tipp: Scanne", tip);
		// Showing a coin replaces the scan tip; ShowScanning brings the same text back and hides
		// the coin again.
		panel.ShowFifo("RobotAvatar", false);
		Assert.True(panel.coinImage.gameObject.activeSelf);
		Assert.NotEqual(tip, panel.text.text);
		panel.ShowScanning();
		Assert.Equal(tip, panel.text.text);
		Assert.False(panel.coinImage.gameObject.activeSelf);
	}

	[Fact]
	public void ShowFifoPicksTheCoinPerFigureAndTheMatchingHint()
	{
		BottomPanelCoin panel = Panel();
		string[] names = { "UFOAvatar", "MonsterAvatar", "ParrotAvatar", "RobotAvatar", "Memory" };
		for (int i = 0; i < 5; i++)
			foreach (bool complete in new[] { true, false })
			{
				// Each figure shows its full coin when complete and its Grey coin otherwise, and
				// the hint ending differs between the two cases.
				panel.ShowFifo(names[i], complete);
				Assert.Equal(new[] { "ufo", "monster", "parrot", "robot", "memory" }[i] + (complete ? "" : "Grey"), panel.coinImage.sprite.name);
				Assert.EndsWith(complete ? "noch einmal zu spielen." : "Sie zu fangen.", panel.text.text);
			}
		panel.ShowScanning();
		// An unknown name falls back to the grey memory coin even when complete, while the hint
		// still follows the complete flag.
		panel.ShowFifo("Unknown", true);
		Assert.Equal("memoryGrey", panel.coinImage.sprite.name);
		Assert.True(panel.coinImage.gameObject.activeSelf);
		Assert.EndsWith("noch einmal zu spielen.", panel.text.text);
	}

	public class Phase : GameState
	{
		public List<string> log = new List<string>();
		/// <summary>
		/// Logs the name with "+" on enter and "-" on leave, together with whether the object is
		/// active at that moment.
		/// </summary>
		public override void onStateEnter() { log.Add(name + "+" + gameObject.activeSelf); }
		public override void onStateLeave() { log.Add(name + "-" + gameObject.activeSelf); }
	}

	static GameStateManager Machine(out Phase a, out Phase b)
	{
		Play.Start(null);
		a = Scenes.Add<Phase>("A", null, false);
		b = Scenes.Add<Phase>("B", null, false);
		// Both phases start inactive and share one log, so the order of calls across them can be
		// read from a.log.
		b.log = a.log;
		GameStateManager manager = Scenes.Add<GameStateManager>("Manager");
		Host.Step();
		return manager;
	}

	[Fact]
	public void SwitchingLeavesOnlyTheNewStateActive()
	{
		GameStateManager manager = Machine(out Phase a, out Phase b);
		manager.switchTo(a);
		Host.Step();
		manager.switchTo(b);
		Host.Step();
		// After the switch, A's object is inactive, so Find no longer sees it, and the manager has
		// logged the deactivation.
		Assert.Null(GameObject.Find("A"));
		Assert.NotNull(GameObject.Find("B"));
		Assert.Contains("************** Deactivating A", Play.Output.ToString());
	}

	[Fact]
	public void LeaveRunsBeforeHidingEnterAfterShowingAndNullOnlyLeaves()
	{
		GameStateManager manager = Machine(out Phase a, out Phase b);
		manager.switchTo(a);
		manager.switchTo(b);
		manager.switchTo(null);
		manager.switchTo(null);
		// Enter runs once the object is active, and leave runs while it is still active. Switching
		// to null only leaves B, and the second null adds nothing.
		Assert.Equal(new[] { "A+True", "A-True", "B+True", "B-True" }, a.log);
		Assert.False(a.gameObject.activeSelf || b.gameObject.activeSelf);
	}

	[Fact]
	public void SyncHandlerPlaysItsClipAtStart()
	{
		Play.Start(null);
		GameObject face = new GameObject("Face");
		LipSync lipSync = face.AddComponent<LipSync>();
		SyncHandler sync = face.AddComponent<SyncHandler>();
		sync.lipSyncData = new LipSyncData { name = "Welcome", length = 1 };
		Assert.False(lipSync.IsPlaying);
		// The clip starts on Start, so it only plays after the step.
		Host.Step();
		Assert.Same(sync.lipSyncData, lipSync.playing);
		Assert.Contains("LipSync plays Welcome", Play.Output.ToString());
	}

	[Fact]
	public void GetShapeMixesTheCharactersEmotions()
	{
		Play.Start(null);
		LipSync character = new GameObject("Face").AddComponent<LipSync>();
		Transform jaw = new GameObject("Jaw").transform;
		EmotionShape happy = new EmotionShape("Happy"), sad = new EmotionShape("Sad");
		happy.blendShapes.AddRange(new[] { 0, 1 });
		happy.weights.AddRange(new[] { 60f, 10f });
		happy.bones.Add(new BoneShape(jaw, new Vector3(2, 0, 0), new Vector3(0, 20, 0)));
		sad.blendShapes.Add(0);
		sad.weights.Add(40f);
		sad.bones.Add(new BoneShape(jaw, new Vector3(0, 4, 0), new Vector3(0, 0, 40)));
		character.emotions.AddRange(new[] { happy, sad });
		EmotionMixer mixer = new EmotionMixer();
		foreach (var (e, w) in new[] { ("Happy", .5f), ("Sad", .25f), ("Angry", .25f) }) mixer.emotions.Add(new EmotionMixer.EmotionComponent(e, w));
		// Worked example: Happy 0.5 and Sad 0.25 give blend shape 0 = 60·0.5 + 40·0.25 = 40 and
		// shape 1 = 10·0.5 = 5. The shared jaw bone becomes one entry, with position
		// (1,0,0)+(0,1,0) and rotation (0,10,0)+(0,0,10). Angry is not on the character and adds
		// nothing.
		EmotionShape mixed = mixer.GetShape(character);
		Assert.Equal(new[] { 0, 1 }, mixed.blendShapes);
		Assert.Equal(new[] { 40f, 5f }, mixed.weights);
		Assert.Single(mixed.bones);
		Near(new Vector3(1, 1, 0), mixed.bones[0].endPosition);
		Near(new Vector3(0, 10, 10), mixed.bones[0].endRotation);
		// Mixing leaves the character's own Happy shape unchanged.
		Near(new Vector3(2, 0, 0), happy.bones[0].endPosition);
	}

	/// <summary>
	/// Case 1: setting 0.7 leaves 0.3 for the others, split in their old 3:2 ratio as 0.18 and
	/// 0.12. Case 2: setting 0.9 leaves every weight as it was. Case 3: a lone emotion is set to 1
	/// whatever is asked.
	/// </summary>
	[Theory]
	[InlineData(new[] { .5f, .3f, .2f }, .7f, new[] { .7f, .18f, .12f })]
	[InlineData(new[] { .5f, .45f, .05f }, .9f, new[] { .5f, .45f, .05f })]
	[InlineData(new[] { .3f }, .4f, new[] { 1f })]
	public void SetWeightRebalancesRevertsOrForcesALoneEmotionToOne(float[] weights, float weight, float[] expected)
	{
		EmotionMixer mixer = new EmotionMixer();
		foreach (float w in weights) mixer.emotions.Add(new EmotionMixer.EmotionComponent("E" + mixer.emotions.Count, w));
		mixer.SetWeight(0, weight);
		// Rounded to four places so that float error in the rebalance cannot fail the comparison.
		Assert.Equal(expected.Select(w => System.MathF.Round(w, 4)), mixer.emotions.Select(e => System.MathF.Round(e.weight, 4)));
	}

	public class User : BlendSystemUser
	{
		public void CleanUp() { CleanUpBlendSystems(); }
	}

	[Fact]
	public void DestroyedUserLeavesItsBlendSystem()
	{
		Play.Start(null);
		GameObject face = new GameObject("Face");
		BonesOnlyBlendSystem system = face.AddComponent<BonesOnlyBlendSystem>();
		User user = face.AddComponent<User>(), other = face.AddComponent<User>();
		user.blendSystem = other.blendSystem = system;
		system.Register(user);
		system.Register(other);
		Object.Destroy(user);
		// Destroy takes effect at the end of the frame, so both users stay registered until the
		// step. After the step the system reports not ready until OnVariableChanged runs.
		Assert.Equal(2, system.users.Length);
		Host.Step();
		Assert.Equal(new BlendSystemUser[] { other }, system.users);
		Assert.False(system.isReady);
		system.OnVariableChanged();
		Assert.True(system.isReady);
	}

	[Fact]
	public void CleanUpLeavesEverySystemOnItsObjectThatListsIt()
	{
		Play.Start(null);
		GameObject face = new GameObject("Face");
		BlendSystem unused = face.AddComponent<BonesOnlyBlendSystem>();
		BlendSystem[] systems = { face.AddComponent<SpriteBlendSystem>(), face.AddComponent<AdvancedBlendshapeBlendSystem>(), new GameObject("Other").AddComponent<BonesOnlyBlendSystem>() };
		User user = face.AddComponent<User>(), other = face.AddComponent<User>();
		foreach (BlendSystem s in systems)
		{
			s.Register(user);
			s.Register(other);
		}
		// CleanUp removes the user from every blend system on its own object that lists it. The
		// unregistered system there keeps null users, and the system on another object keeps both
		// users.
		user.CleanUp();
		Assert.Null(unused.users);
		Assert.Equal(new BlendSystemUser[] { other }, systems[0].users);
		Assert.Equal(new BlendSystemUser[] { other }, systems[1].users);
		Assert.Equal(2, systems[2].users.Length);
	}

	[Fact]
	public void CanvasIsFreeWhileNoWatchedObjectIsActiveItself()
	{
		Play.Start(null);
		CanvasWatcher watcher = Scenes.Add<CanvasWatcher>("Canvas");
		GameObject menu = Scenes.Obj("Menu", null, false), note = Scenes.Obj("Note", menu.transform);
		watcher.objectsToWatch = new[] { menu, note };
		// Note is active itself under the inactive Menu, and that own flag is what counts, so Note
		// alone makes the canvas busy.
		Assert.False(watcher.isCanvasFree());
		note.SetActive(false);
		Assert.True(watcher.isCanvasFree());
		menu.SetActive(true);
		Assert.False(watcher.isCanvasFree());
	}

	[Fact]
	public void SinusoidalMovementBobsAlongItsUpAxis()
	{
		Play.Start(null);
		SinusoidalMovement bob = Scenes.Add<SinusoidalMovement>("Bob");
		bob.Amplitude = 2;
		bob.Frequency = .5f;
		bob.transform.position = new Vector3(1, 2, 3);
		// Rotated 90 degrees about z, the object's up axis points along -x, so the bob only
		// changes x.
		bob.transform.rotation = Quaternion.Euler(0, 0, 90);
		float t0 = Time.time;
		Host.Run(.6f);
		// Amplitude 2 at 0.5 Hz gives an offset of 2·sin(2π·0.5·t) = 2·sin(πt); the expected shift
		// is how much that offset changed since t0.
		float d = 2 * (Mathf.Sin(Mathf.PI * Time.time) - Mathf.Sin(Mathf.PI * t0));
		Near(new Vector3(1 - d, 2, 3), bob.transform.position);
	}

	[Fact]
	public void LookAtHandlerTurnsTowardARandomPointInRangeAfter3s()
	{
		Play.Start(null);
		Transform head = Scenes.Obj("Head").transform;
		head.position = new Vector3(1, 2, 3);
		LookAtHandler look = Scenes.Add<LookAtHandler>("Gaze");
		look.rotationObject = head.gameObject;
		look.minX = -1;
		look.maxX = 2;
		look.minY = .5f;
		look.maxY = 1;
		Host.Run(2.9f);
		// For the first 2.9 s the head has not turned and still faces +z.
		Near(Vector3.forward, head.forward);
		Host.Run(2.3f);
		// Scaling the new gaze so that its z is 3 gives the point it aims at three units ahead,
		// whose x and y must lie in the set ranges. The gaze then stays unchanged through the next
		// 2.5 s.
		Vector3 gaze = head.forward, p = gaze * (3 / gaze.z);
		Assert.InRange(p.x, -1, 2);
		Assert.InRange(p.y, .5f, 1);
		Host.Run(2.5f);
		Near(gaze, head.forward);
	}

	[Fact]
	public void HandleTextFilePrintsTheFileAtItsPath()
	{
		Play.Start(null);
		string path = Path.GetTempFileName();
		File.WriteAllText(path, "Line one\nLine two");
		Scenes.Add<HandleTextFile>("Reader").path = path;
		Host.Step();
		// The file is deleted right after the step, so its text must have been read during that
		// frame.
		File.Delete(path);
		Assert.Contains("Line one\nLine two", Play.Output.ToString());
	}
}
