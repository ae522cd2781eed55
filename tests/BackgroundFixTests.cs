/*
 * Checks with xUnit that the started add-on keeps the game running after focus is lost, lets the
 * focus callback through while the menu add-on's osMac option is false, and keeps its effect when
 * those settings are missing.
 */
using OSRunInBackgroundMac;
using UnityEngine;
using UtilityFrameworkMenu;
using Verse;
using Xunit;

public class BackgroundFixTests
{
    // The patches are process-wide: each test starts the add-on as the host does, from a focused
    // window with the menu add-on's settings made.
    public BackgroundFixTests()
    {
        Prefs.RunInBackground = false;
        UnityData.isFocused = true;
        MenuMod.settings = new MenuSettings();
        // RunClassConstructor runs each class constructor at most once per process, so later tests
        // reuse the first test's startup.
        Host.Start(typeof(BackgroundFix).Assembly);
    }

    [Fact]
    public void StartupKeepsTheGameRunningWithoutFocus()
    {
        new Root().OnApplicationFocus(false);
        Assert.True(Prefs.RunInBackground);
        Assert.True(UnityData.isFocused);
        Assert.True(Application.runInBackground);
        MenuMod.settings.osMac = false;
        Assert.True(UnityData.isFocused); // the callback was skipped
    }

    [Fact]
    public void OsMacOffLetsTheGameThroughUntilTurnedBackOn()
    {
        MenuMod.settings.osMac = false;
        new Root().OnApplicationFocus(false);
        Assert.False(Prefs.RunInBackground);
        Assert.False(UnityData.isFocused);
        MenuMod.settings.osMac = true;
        // No new focus event happens here, so both getters must read osMac on every call.
        Assert.True(Prefs.RunInBackground);
        Assert.True(UnityData.isFocused);
    }

    [Fact]
    public void MissingMenuSettingsKeepThePatchesOn()
    {
        MenuMod.settings = null;
        new Root().OnApplicationFocus(false);
        Assert.True(Prefs.RunInBackground);
        Assert.True(UnityData.isFocused);
    }
}
