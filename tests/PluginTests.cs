/*
 * Drives the plugin end to end through the stubs and compares what it prints as text. One plugin
 * is loaded from an emptied config folder and started once, so its hooks handle every pickup the
 * spawner makes. Later Load calls run only Awake, so they add no hooks and just bind the settings
 * again. Settings are static and shared by all tests, so a test that depends on one types its
 * command first.
 */
using HighItemVizability;
using RoR2;
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class PluginTests
{
    /// <summary>
    /// Static field initializers run before the static constructor, so the hooked plugin always
    /// starts from default settings.
    /// </summary>
    private static readonly HIVClass plugin = Load(true);

    // The loader hooks the plugin into the game once.
    static PluginTests() => plugin.Start();

    private static HIVClass Load(bool clearConfig)
    {
        // The folder is relative to the working directory; false keeps the file written earlier,
        // so Awake reads those values back.
        if (clearConfig && Directory.Exists("BepInEx"))
        {
            Directory.Delete("BepInEx", true);
        }
        HIVClass loaded = new GameObject("BepInEx_Manager").AddComponent<HIVClass>();
        loaded.Awake();
        return loaded;
    }

    private static string Output(Action action)
    {
        StringWriter output = new StringWriter();
        // Output stays redirected afterwards; the next Output call swaps in a fresh writer.
        Console.SetOut(output);
        action();
        return output.ToString();
    }

    /// <summary>
    /// Each line goes to the game's console as if typed, and the command replies are returned.
    /// </summary>
    private static string Typed(params string[] lines) => Output(() => Array.ForEach(lines, GameConsole.Run));

    private static string Lines(params string[] lines) => string.Concat(Array.ConvertAll(lines, line => line + "\n"));

    [Fact]
    public void LoadingWritesTheDefaultsToTheConfigFile()
    {
        Assert.Equal(Lines("High Item Vizability Loaded", "[HighItemViz] Soundbank loaded!"), Output(() => Load(true)));
        Assert.Equal(Lines("HIVMod.ChaosSoundsMode = 0", "HIVMod.itemWaitTime = 0.5", "HIVMod.AllOff = 0"), File.ReadAllText("BepInEx/config/VizMod.HighItemVizbility.cfg"));
    }

    [Theory]
    [InlineData("tier1", 1, 1, 1)]
    [InlineData("tier2", 0, 1, 0)]
    [InlineData("tier3", 1, 0, 0)]
    [InlineData("equipment", 1, 0.58f, 0)]
    [InlineData("lunar", 0, 0, 1)]
    [InlineData("boss", 1, 1, 0)]
    [InlineData("none", 1, 0, 1)]
    public void EachPickupGetsABeamOfItsKindsColour(string kind, float r, float g, float b)
    {
        PickupSpawner.Spawn(kind, new Vector3(3, 1, 2));
        LineRenderer beam = plugin.lineRender;
        // The beam runs 100 units straight up from the pickup, e.g. (3,1,2) to (3,101,2),
        // narrowing from 0.2 to 0.
        Assert.Equal((new Color(r, g, b), new Color(r, g, b), new Vector3(3, 1, 2), new Vector3(3, 101, 2), 0.2f, 0f),
            (beam.startColor, beam.endColor, beam.GetPosition(0), beam.GetPosition(1), beam.startWidth, beam.endWidth));
    }

    [Fact]
    public void ANewWaitTimeReachesOnlyPickupsSpawnedAfterIt()
    {
        Typed("viz_itemwait 0.5");
        GenericPickupController before = PickupSpawner.Spawn("tier1", default);
        Typed("viz_itemwait 0");
        // The earlier pickup keeps 0.5, so the wait time is applied at spawn and not read later.
        Assert.Equal(0.5f, before.waitDuration);
        Assert.Equal(0f, PickupSpawner.Spawn("tier1", default).waitDuration);
    }

    private static string SoundsOfEachKind(string chaos, string allOff)
    {
        // Only the spawns are captured, so the command replies are left out of the result.
        Typed("viz_chaosmode " + chaos, "viz_alloff " + allOff);
        return Output(() => Array.ForEach(new[] { "tier1", "tier2", "tier3", "equipment", "lunar", "boss", "none" },
            kind => PickupSpawner.Spawn(kind, default)));
    }

    [Fact]
    public void SoundsFollowChaosModeAndAllOff()
    {
        string redOnly = Lines("Sound event 1148579179 on Pickup tier3");
        Assert.Equal(redOnly, SoundsOfEachKind("0", "0"));
        // Values other than 1 count as off: 2 and 5 act like 0 and 0.
        Assert.Equal(redOnly, SoundsOfEachKind("2", "5"));
        Assert.Equal(Lines("Sound event 1285953980 on Pickup tier1", "Sound event 2150301886 on Pickup tier2", "Sound event 1769205610 on Pickup tier3",
            "Sound event 2108690323 on Pickup equipment", "Sound event 2531209472 on Pickup boss"), SoundsOfEachKind("1", "0"));
        // With AllOff set to 1, no pickup plays a sound, whatever the chaos mode.
        Assert.Equal("", SoundsOfEachKind("1", "1"));
        Assert.Equal("", SoundsOfEachKind("0", "1"));
    }

    [Fact]
    public void ConsoleCommandsSetAndReportTheSettings()
    {
        string settings = Lines("Chaos sounds is on.", "Item wait time is set to 1.5.", "All sounds are off.");
        // viz_check prints the same three lines the setters printed, so the block appears twice.
        Assert.Equal(settings + settings, Typed("viz_chaosmode 1", "viz_itemwait 1.5", "viz_alloff 1", "viz_check"));
        Assert.Equal(Lines("Chaos sounds is off.", "All sounds are on."), Typed("viz_chaosmode 2", "viz_alloff 5"));
    }

    [Fact]
    public void ConsoleCommandsRefuseBadArguments()
    {
        Typed("viz_itemwait 1.5");
        // A missing argument fails the console's argument check, while unparsable values get the
        // plugin's own message and leave 1.5 in place.
        Assert.Equal(Lines("1 argument(s) required, 0 received.", "Invalid argument.", "Invalid argument.", "Invalid argument."),
            Typed("viz_itemwait", "viz_itemwait x", "viz_chaosmode x", "viz_alloff 1.5"));
        Assert.Equal(1.5f, HIVClass.itemWaitTime.Value);
    }

    [Fact]
    public void SettingsAreKeptInTheConfigFileAcrossAStart()
    {
        Load(true);
        Typed("viz_chaosmode 1", "viz_itemwait 0.25", "viz_alloff 1");
        Load(false);
        Assert.Equal((1, 0.25f, 1), (HIVClass.ChaosSounds.Value, HIVClass.itemWaitTime.Value, HIVClass.AllOff.Value));
    }
}
