/*
 * A plain stand-in for the host game (it is not rebuilt here): only the members that the add-on
 * calls. The patched getters and the callback are not inlined, or Mono would hide them from Harmony.
 */
using System;
using System.Runtime.CompilerServices;

namespace Verse
{
    [AttributeUsage(AttributeTargets.Class)]
    public class StaticConstructorOnStartupAttribute : Attribute
    {
    }

    public static class Prefs
    {
        public static bool RunInBackground { [MethodImpl(MethodImplOptions.NoInlining)] get; set; }
    }

    public static class UnityData
    {
        // True while the window has focus.
        public static bool isFocused { [MethodImpl(MethodImplOptions.NoInlining)] get; set; } = true;
    }

    public class Root
    {
        // The window focus callback.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void OnApplicationFocus(bool focus)
        {
            UnityData.isFocused = focus;
        }
    }

    public static class Log
    {
        public static void Message(string text)
        {
            Console.WriteLine(text);
        }

        public static void Error(string text)
        {
            Console.WriteLine("ERROR: " + text);
        }
    }
}

namespace UnityEngine
{
    public static class Application
    {
        public static bool runInBackground { get; set; }
    }
}
