/*
 * Makes item pickups easier to see and faster to collect by hooking two game methods and exposing
 * console commands that tune them. On load it binds three config entries, registers the console
 * commands and adds an embedded sound bank. On Start it hooks two game methods. The
 * pickup-controller hook overwrites each pickup's wait duration with the configured value. The
 * display hook attaches a vertical line whose color follows the active tier effect, and may post a
 * sound event. The commands write the same static config entries that the hooks read at each
 * spawn, so changes apply to pickups created afterwards.
 */
using BepInEx;
using BepInEx.Configuration;
using R2API;
using R2API.Utils;
using RoR2;
using System;
using System.Reflection;
using System.Security;
using System.Security.Permissions;
using System.IO;
using UnityEngine;

[module: UnverifiableCode]
#pragma warning disable CS0618 // Type or member is obsolete

namespace HighItemVizability
{
    /// <summary>
    /// Awake uses both listed R2API submodules, so they must be loaded along with R2API itself.
    /// </summary>
    [BepInDependency("com.bepis.r2api", BepInDependency.DependencyFlags.HardDependency)]
    [BepInPlugin("VizMod.HighItemVizbility", "Viz", "1.3.1")]
    [R2APISubmoduleDependency(nameof(CommandHelper))]
    [R2APISubmoduleDependency(nameof(SoundAPI))]

    public class HIVClass : BaseUnityPlugin
    {
        /// <summary>
        /// These four fields hold the most recent pickup display's object, line ends and renderer;
        /// each display's Start hook overwrites them.
        /// </summary>
        public GameObject lineStart;

        public Vector3 lineStartPos;

        public Vector3 lineEndPos;

        public LineRenderer lineRender;

        /// <summary>
        /// Only a value of 1 turns the per-tier sounds on; any other integer counts as off.
        /// </summary>
        public static ConfigEntry<int> ChaosSounds { get; set; }

        /// <summary>
        /// Copied into each pickup's waitDuration when that pickup starts; the default is 0.5.
        /// </summary>
        public static ConfigEntry<float> itemWaitTime { get; set; }

        /// <summary>
        /// A value of 1 suppresses every sound, including the tier-3 sound that otherwise plays
        /// even with chaos off.
        /// </summary>
        public static ConfigEntry<int> AllOff { get; set; }

        public void Awake()
        {
            // Registers the ConCommand-attributed static methods below so the viz_ commands appear
            // in the console.
            CommandHelper.AddToConsoleWhenReady();

            // Bind reads an existing value from the config file; the default is used only when the
            // key is absent.
            ChaosSounds = Config.Bind<int>("HIVMod", "ChaosSoundsMode", 0, "Turn on sounds that are annoying");
            itemWaitTime = Config.Bind<float>("HIVMod", "itemWaitTime", 0.5f, "Change the wait time to pick up items.");
            AllOff = Config.Bind<int>("HIVMod", "AllOff", 0, "Turn off all sounds.");

            Console.WriteLine("High Item Vizability Loaded");

            // The resource name is the namespace plus the file name; if the stream is null, no
            // bank is added.
            using (Stream manifestResourceStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("HighItemVizability.HighItemViz.bnk"))
            {
                if (manifestResourceStream != null)
                {
                    // The buffer is sized to the stream length and handed to SoundAPI as one byte
                    // array.
                    byte[] soundBank = new byte[manifestResourceStream.Length];
                    manifestResourceStream.Read(soundBank, 0, soundBank.Length);
                    SoundAPI.SoundBanks.Add(soundBank);
                    Debug.LogError("[HighItemViz] Soundbank loaded!");
                }
                else
                {
                    Debug.LogError("[HighItemViz] Soundbank fetching failed");
                }
            }
        }

        public void Start()
        {
            On.RoR2.GenericPickupController.Start += (orig, self) =>
            {
                // Calling orig first lets the game's own Start run, so the assignment after it
                // decides the final wait duration.
                orig(self);

                self.waitDuration = itemWaitTime.Value;
            };

            On.RoR2.PickupDisplay.Start += (orig, self) =>
            {
                orig(self);

                lineStart = self.gameObject;
                lineStartPos = self.transform.position;
                // The line starts at the display and ends 100 units straight above it.
                lineEndPos = lineStartPos + new Vector3(0, 100, 0);

                // Render LineRenderer
                lineRender = lineStart.AddComponent<LineRenderer>();
                lineRender.positionCount = 2;

                // A vertex-color shader lets startColor and endColor show directly.
                lineRender.material = new Material(LegacyShaderAPI.Find("Hopoo Games/FX/Vertex Colors Only"));
                // This will set the colors.
                if (self.tier1ParticleEffect.activeSelf)
                {
                    lineRender.startColor = Color.white;
                    lineRender.endColor = Color.white;

                    // Sounds are posted on the display's object, so they play at its position, and
                    // only when chaos is 1 and AllOff is not 1.
                    if (ChaosSounds.Value == 1 && AllOff.Value != 1)
                    {
                        AkSoundEngine.PostEvent(1285953980, self.gameObject);
                    }
                }

                else if (self.tier2ParticleEffect.activeSelf)
                {
                    lineRender.startColor = Color.green;
                    lineRender.endColor = Color.green;

                    if (ChaosSounds.Value == 1 && AllOff.Value != 1)
                    {
                        AkSoundEngine.PostEvent(2150301886, self.gameObject);
                    }
                    
                }

                else if (self.tier3ParticleEffect.activeSelf)
                {
                    lineRender.startColor = Color.red;
                    lineRender.endColor = Color.red;

                    if (ChaosSounds.Value == 1 && AllOff.Value != 1)
                    {
                        AkSoundEngine.PostEvent(1769205610, self.gameObject);
                    }
                    else if (AllOff.Value != 1)
                    {
                        AkSoundEngine.PostEvent(1148579179, self.gameObject);
                    }
                    

                }

                else if (self.equipmentParticleEffect.activeSelf)
                {
                    lineRender.startColor = new Color(1f, 0.58f, 0f);// dark orange(ish)
                    lineRender.endColor = new Color(1f, 0.58f, 0f);

                    if (ChaosSounds.Value == 1 && AllOff.Value != 1)
                    {
                        AkSoundEngine.PostEvent(2108690323, self.gameObject);
                    }
               
                }

                else if (self.lunarParticleEffect.activeSelf)
                {
                    // Lunar items post no sound in any mode.
                    lineRender.startColor = Color.blue;
                    lineRender.endColor = Color.blue;

                }

                else if (self.bossParticleEffect.activeSelf)
                {
                    lineRender.startColor = Color.yellow;
                    lineRender.endColor = Color.yellow;

                    if (ChaosSounds.Value == 1 && AllOff.Value != 1)
                    {
                        AkSoundEngine.PostEvent(2531209472, self.gameObject);
                    }

                }

                else // Fallback because for whatever reason if we pick something without a a tier it becomes hot pink
                {
                    // Reached when none of the six tier effects is active.
                    lineRender.startColor = Color.magenta;
                    lineRender.endColor = Color.magenta;
                }



                // The width tapers from 0.2 at the item to 0 at the top.
                lineRender.startWidth = 0.2f;
                lineRender.endWidth = 0f;
                lineRender.SetPosition(0, lineStartPos);
                lineRender.SetPosition(1, lineEndPos); 
            };
        }

        // Control chaos settings.
        [ConCommand(commandName = "viz_chaosmode", flags = ConVarFlags.None, helpText = "Set to 1 for chaos. 0 for off.")]
        private static void viz_chaosmode(ConCommandArgs args)
        {

            // The argument count is checked before args[0] is read.
            args.CheckArgumentCount(1);

            // Non-integer input leaves the setting unchanged; any integer is stored, but only 1
            // reports "on", so 2 reports "off".
            if (!int.TryParse(args[0], out int result))
            {
                Debug.Log("Invalid argument.");
                return;
            }

            ChaosSounds.Value = result;

            Debug.Log("Chaos sounds is " + ((ChaosSounds.Value == 1) ? "on" : "off")+ ".");


        }

        //Check Viz Settings
        [ConCommand(commandName = "viz_check", flags = ConVarFlags.None, helpText = "Check settings.")]
        private static void viz_check(ConCommandArgs args)
        {
            // Only reads the three entries and changes nothing.
            Debug.Log("Chaos sounds is " + ((ChaosSounds.Value == 1) ? "on" : "off") + ".");
            Debug.Log("Item wait time is set to " + itemWaitTime.Value + ".");
            Debug.Log("All sounds are " + ((AllOff.Value == 1) ? "off" : "on") + ".");

        }

        // Control item wait time. Set to 0 if you want a little bit of zoomer
        [ConCommand(commandName = "viz_itemwait", flags = ConVarFlags.None, helpText = "Control the wait time for items. 0.5 default")]
        private static void viz_itemwait(ConCommandArgs args)
        {

            args.CheckArgumentCount(1);

            // Parsing follows the current culture's number format; a stored value affects only
            // pickups that start after this.
            if (!float.TryParse(args[0], out float result))
            {
                Debug.Log("Invalid argument.");
                return;
            }

            itemWaitTime.Value = result;

            Debug.Log("Item wait time is set to " + itemWaitTime.Value + ".");

        }

        // Shut off all custom sounds
        [ConCommand(commandName = "viz_alloff", flags = ConVarFlags.None, helpText = "Turn off all sounds")]
        private static void viz_alloff(ConCommandArgs args)
        {

            args.CheckArgumentCount(1);

            if (!int.TryParse(args[0], out int result))
            {
                Debug.Log("Invalid argument.");
                return;
            }

            // Only 1 silences sounds; for example, 0 or 5 both report "on".
            AllOff.Value = result;

            Debug.Log("All sounds are " + ((AllOff.Value == 1) ? "off" : "on") + ".");


        }

      
    }
}
