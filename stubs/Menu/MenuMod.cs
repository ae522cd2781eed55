/*
 * A plain stand-in for the settings menu add-on whose osMac option BackgroundFix reads through
 * reflection. Only what BackgroundFix looks up is here.
 */
namespace UtilityFrameworkMenu
{
    public class MenuSettings
    {
        public bool osMac = true;
    }

    public class MenuMod
    {
        // Null until the menu add-on's settings are made.
        public static MenuSettings settings;
    }
}
