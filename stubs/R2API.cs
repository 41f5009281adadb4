// Stand-in for R2API, written from the plugin's calls: it hands the plugin's console commands to
// the game's console and its sound bank to the sound engine, and finds shaders by name.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;

namespace R2API
{
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class R2APISubmoduleDependency : Attribute
    {
        public R2APISubmoduleDependency(params string[] submodules) { }
    }

    public static class SoundAPI
    {
        public static class SoundBanks
        {
            public static void Add(byte[] bank) => AkSoundEngine.Banks.Add(bank);
        }
    }

    public static class LegacyShaderAPI
    {
        public static Shader Find(string name) => new Shader { name = name };
    }
}

namespace R2API.Utils
{
    public static class CommandHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void AddToConsoleWhenReady() => RoR2.GameConsole.Register(Assembly.GetCallingAssembly());
    }
}
