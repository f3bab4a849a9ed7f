using System;
using System.IO;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The race screen as the example builds it; the world is static, so tests run one at a time.
public class RaceScreenTests {
	StringWriter Log = new StringWriter();

	public RaceScreenTests() {
		Console.SetOut(Log);
	}

	[Fact]
	public void StartUpInGyroModeShowsTheGyroLayoutAndTestingModeTheFpsCounter() {
		GameUIController ui = RaceScreen.Build("PlayerData.ControlType=gyro", "GoogleAnalyticsSettings.IsTestingModeEnabled=true");
		GoogleAnalyticsSettings.Instance.IsTestingModeEnabled = false;
		Assert.False(ui.LeftTilt.activeSelf || ui.RightTilt.activeSelf || ui.BreakButton.activeSelf);
		Assert.True(ui.BreakGyro.activeSelf);
		Assert.True(Object.FindObjectOfType<FPSCounter>().gameObject.activeSelf);
	}
}
