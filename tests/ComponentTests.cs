using System.Linq;
using UnityEngine;
using Xunit;

public class ComponentTests
{
	static Animator Figure(AvatarState.AvatarType type, out AvatarState state)
	{
		Play.Start(null);
		GameObject figure = new GameObject("Figure");
		state = figure.AddComponent<AvatarState>();
		state.avatar = type;
		Animator animator = Scenes.Add<Animator>("Model", figure.transform);
		Host.Step();
		animator.triggers.Clear();
		return animator;
	}

	[Fact]
	public void J19_ChangedStateFiresItsTriggerOnceOnTheNextFrame()
	{
		Animator animator = Figure(AvatarState.AvatarType.ROBOT, out AvatarState state);
		state.state = AvatarState.AvatarStateType.FLYING;
		Assert.Empty(animator.triggers);
		Host.Step();
		Host.Step();
		Assert.Equal(new[] { "Flying" }, animator.triggers);
	}
}
