/*
 * Keeps the game running without window focus by patching it at startup. The background-run
 * preference and the focus property both report true, and the root focus callback is skipped. Each
 * patched call checks GetMenuSetting, which reads an osMac flag from another add-on's settings
 * through reflection, so changing that flag takes effect at once. If that add-on or flag is
 * missing, the default of true keeps every patch active.
 */
using HarmonyLib;
using Verse;
using UnityEngine;
using System;
using System.Reflection;

namespace OSRunInBackgroundMac
{
    [StaticConstructorOnStartup]
    public static class BackgroundFix
    {
        static BackgroundFix()
        {
            try
            {
                var harmony = new Harmony("os.runinbackground.mac");

                // 1. Force Engine Attribute (Running-In-Background)
                MethodInfo getBg = AccessTools.PropertyGetter(typeof(Prefs), "RunInBackground");
                // A patch is applied only when its target is found, so a missing member skips that
                // patch instead of throwing.
                if (getBg != null) harmony.Patch(getBg, postfix: new HarmonyMethod(typeof(BackgroundFix), nameof(Postfix_True)));

                // 2. MASTER BYPASS (UnityData state override)
                MethodInfo getFocused = AccessTools.PropertyGetter(typeof(UnityData), "isFocused");
                if (getFocused != null) harmony.Patch(getFocused, postfix: new HarmonyMethod(typeof(BackgroundFix), nameof(Postfix_True)));

                // 3. MUTE FOCUS CALLBACKS (Event Suppression)
                MethodInfo origOnFocus = AccessTools.Method(typeof(Root), "OnApplicationFocus");
                if (origOnFocus != null) harmony.Patch(origOnFocus, prefix: new HarmonyMethod(typeof(BackgroundFix), nameof(Prefix_MuteFocus)));

                // This Unity flag is set once and, unlike the patches, is not turned back off when
                // the menu setting is off.
                Application.runInBackground = true;
                Log.Message("[OS Background - Mac] Background Run Protocol — NUCLEAR ACTIVE. (Focus Muted)");
            }
            catch (Exception e)
            {
                Log.Error("[OS Background - Mac] Critical Initialization Failure: " + e.Message);
            }
        }

        /// <summary>
        /// When the setting is off, the original getter's result passes through unchanged.
        /// </summary>
        public static void Postfix_True(ref bool __result)
        {
            if (GetMenuSetting("osMac", true))
            {
                __result = true;
            }
        }

        /// <summary>
        /// Returning false makes Harmony skip the original OnApplicationFocus. The focus parameter
        /// name must match the original's.
        /// </summary>
        public static bool Prefix_MuteFocus(bool focus)
        {
            if (GetMenuSetting("osMac", true))
            {
                return false;
            }
            return true;
        }

        private static bool GetMenuSetting(string fieldName, bool defaultValue)
        {
            try
            {
                Type menuModType = AccessTools.TypeByName("UtilityFrameworkMenu.MenuMod");
                if (menuModType != null)
                {
                    FieldInfo settingsField = AccessTools.Field(menuModType, "settings");
                    if (settingsField != null)
                    {
                        object settingsObj = settingsField.GetValue(null);
                        if (settingsObj != null)
                        {
                            FieldInfo flagField = AccessTools.Field(settingsObj.GetType(), fieldName);
                            if (flagField != null)
                            {
                                // If the field is not a bool, the cast throws and the catch
                                // returns the default.
                                return (bool)flagField.GetValue(settingsObj);
                            }
                        }
                    }
                }
            }
            catch { }
            return defaultValue;
        }
    }
}
