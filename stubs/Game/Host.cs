/*
 * A short host program that plays the game's part of loading the add-on: it loads the assembly
 * named by its argument and runs the class constructor of each type marked
 * [StaticConstructorOnStartup]. Then each input line sets the menu add-on's osMac option (true or
 * false; any other line removes its settings), the window loses focus, and the host prints what the
 * game sees.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine;
using UtilityFrameworkMenu;

namespace Verse
{
    public static class Host
    {
        public static void Main(string[] args)
        {
            Start(Assembly.LoadFrom(args[0]));
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                bool osMac;
                if (bool.TryParse(line, out osMac))
                {
                    if (MenuMod.settings == null) MenuMod.settings = new MenuSettings();
                    MenuMod.settings.osMac = osMac;
                }
                else
                {
                    MenuMod.settings = null;
                }
                new Root().OnApplicationFocus(false);
                Console.WriteLine(Prefs.RunInBackground + " " + UnityData.isFocused + " " + Application.runInBackground);
            }
        }

        public static void Start(Assembly assembly)
        {
            foreach (Type type in assembly.GetTypes())
            {
                if (type.IsDefined(typeof(StaticConstructorOnStartupAttribute), false))
                {
                    RuntimeHelpers.RunClassConstructor(type.TypeHandle);
                }
            }
        }
    }
}
