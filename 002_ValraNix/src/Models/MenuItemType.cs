/*
 * Identifies the menu entries, including one for switching night mode.
 */
namespace ValraNix.Models
{
    public enum MenuItemType
    {
        AllItems,
        Favorites,
        Agenda,
        NightMode,
        About
    }
}
