using UnityEngine;
using Xunit;

public class RuleTests : InProcess
{
	// Every screen's exit waits for its pressed button to come back to RELEASED.
	[Fact]
	public void PressedButtonShrinksThenComesBackReleased()
	{
		ButtonStandardHandler button = null;
		Load(() => button = Add<ButtonStandardHandler>("button"));
		button.Init(ButtonStandardHandler.SCALE_DOWN, -1);
		Frames(1);
		Assert.Equal(ButtonStandardHandler.PRESSED, button.state);
		Assert.True(button.transform.localScale.x < 1f);
		Frames(30);
		Assert.Equal(ButtonStandardHandler.RELEASED, button.state);
		Assert.Equal(1f, button.transform.localScale.x);
	}
}
