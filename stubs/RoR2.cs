// Stand-in for the game: its console, and the two parts of a pickup with a call that spawns one.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

namespace RoR2
{
    [AttributeUsage(AttributeTargets.Method)]
    public class ConCommandAttribute : Attribute
    {
        public string commandName;
        public ConVarFlags flags;
        public string helpText;
    }

    public enum ConVarFlags { None }

    public class ConCommandArgs
    {
        private readonly string[] words;

        public ConCommandArgs(string[] words) { this.words = words; }

        public string this[int index] => words[index];

        public void CheckArgumentCount(int count)
        {
            if (words.Length < count)
            {
                throw new ArgumentException(count + " argument(s) required, " + words.Length + " received.");
            }
        }
    }

    public static class GameConsole
    {
        private static readonly Dictionary<string, Action<ConCommandArgs>> commands = new Dictionary<string, Action<ConCommandArgs>>();

        public static void Register(Assembly assembly)
        {
            foreach (MethodInfo method in assembly.GetTypes().SelectMany(type => type.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            {
                ConCommandAttribute command = method.GetCustomAttribute<ConCommandAttribute>();
                if (command != null)
                {
                    commands[command.commandName] = (Action<ConCommandArgs>)method.CreateDelegate(typeof(Action<ConCommandArgs>));
                }
            }
        }

        public static void Run(string line)
        {
            string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || !commands.TryGetValue(words[0], out Action<ConCommandArgs> command))
            {
                Debug.Log("Unknown command: " + line);
                return;
            }
            try
            {
                command(new ConCommandArgs(words.Skip(1).ToArray()));
            }
            catch (ArgumentException e)
            {
                Debug.Log(e.Message);
            }
        }
    }

    public class GenericPickupController : MonoBehaviour
    {
        public float waitDuration = 0.5f;
    }

    public class PickupDisplay : MonoBehaviour
    {
        public GameObject tier1ParticleEffect = new GameObject("effect"), tier2ParticleEffect = new GameObject("effect"),
            tier3ParticleEffect = new GameObject("effect"), equipmentParticleEffect = new GameObject("effect"),
            lunarParticleEffect = new GameObject("effect"), bossParticleEffect = new GameObject("effect");
    }

    public static class PickupSpawner
    {
        // Kinds: tier1, tier2, tier3, equipment, lunar, boss; any other word is none. Each part's Start
        // runs through the hooks, as the engine would run it.
        public static GenericPickupController Spawn(string kind, Vector3 position)
        {
            GameObject pickupObject = new GameObject("Pickup " + kind);
            pickupObject.transform.position = position;
            GenericPickupController pickup = pickupObject.AddComponent<GenericPickupController>();
            PickupDisplay display = pickupObject.AddComponent<PickupDisplay>();
            foreach (FieldInfo effect in typeof(PickupDisplay).GetFields(BindingFlags.DeclaredOnly | BindingFlags.Public | BindingFlags.Instance))
            {
                ((GameObject)effect.GetValue(display)).SetActive(effect.Name == kind + "ParticleEffect");
            }
            On.RoR2.GenericPickupController.Run(pickup);
            On.RoR2.PickupDisplay.Run(display);
            return pickup;
        }
    }
}

// Stand-in for the generated hooks: each event runs in place of the game's Start, whose own part
// (orig) does nothing here.
namespace On.RoR2
{
    /// <summary>
    /// MonoMod's generated hooks declare a separate orig_ and hook_ delegate for each method,
    /// unlike this single generic Hook&lt;T&gt;.
    /// </summary>
    public delegate void Hook<T>(Action<T> orig, T self);

    public static class GenericPickupController
    {
        public static event Hook<global::RoR2.GenericPickupController> Start;

        internal static void Run(global::RoR2.GenericPickupController self) => Start?.Invoke(orig => { }, self);
    }

    public static class PickupDisplay
    {
        public static event Hook<global::RoR2.PickupDisplay> Start;

        internal static void Run(global::RoR2.PickupDisplay self) => Start?.Invoke(orig => { }, self);
    }
}
