/*
 * The setting kinds and the items GlobalSettings keeps in its list and writes to t_settings and to
 * its UTF-16 XML files (a list of sections, each with its items).
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace DradeVik.GlobalSetting
{
    /// <summary>
    /// Kind (scope) of a setting; the value is the stype column of t_settings and the slot of
    /// GlobalSettings' per-kind arrays (1 to 4). All (0) loads every row; Global rows belong to
    /// GlobalSettings.GlobalUserId.
    /// </summary>
    public enum STypes
    {
        All = 0,
        Global = 1,
        Default = Global,
        Local = 2,
        UserGlobal = 3,
        UserLocal = 4,

        // Other names the callers use for the same kinds, joined by their use:
        // the user's own settings (GSettingsUser.xml, the user's t_settings rows, the web wrapper's
        // per-user save, the notes pane), which the option panes are read and written with;
        User = UserGlobal,
        M = UserGlobal,
        Notes = UserGlobal,
        // a view column read back by PaneRowsView (a user option);
        Bool = UserGlobal,
        // a service configuration under Global_HieplerService, and the default card archive path.
        String = Global,
        General = Global,
        // the settings of the user's group (Fleet: loaded after the user's own at login, 023's Credential).
        Group = 5,
    }

    /// <summary>
    /// One setting: section, name, kind and value. Value is a field because GlobalSettings parses
    /// into it by reference.
    /// </summary>
    public class GlobalSettingItem : IComparable<GlobalSettingItem>
    {
        public string Section { get; set; }
        public string Name { get; set; }
        public STypes Type { get; set; }
        public object Value;
        /// <summary> Soft delete: left out of files, deleted from the table on the next save.</summary>
        public bool Deleted { get; set; }
        /// <summary> The item has a row in t_settings (it is updated, not inserted).</summary>
        public bool Marked { get; set; }

        public GlobalSettingItem()
        {
        }

        public GlobalSettingItem(string section, string name, STypes type, object value)
        {
            Section = section;
            Name = name;
            Type = type;
            Value = value;
        }

        /// <summary>
        /// Orders by section, then name (case-insensitive), so SaveToXML gathers each section's
        /// items into one XML section.
        /// </summary>
        public int CompareTo(GlobalSettingItem other)
        {
            if (other == null) return 1;
            int c = StringComparer.OrdinalIgnoreCase.Compare(Section, other.Section);
            return c != 0 ? c : StringComparer.OrdinalIgnoreCase.Compare(Name, other.Name);
        }

        public override string ToString()
        {
            return Section + "/" + Name + "=" + Value;
        }
    }

    /// <summary> A section of a settings XML file.</summary>
    public class GlobalSettingXMLsection
    {
        [XmlAttribute]
        public string Section { get; set; }

        public List<GlobalSettingXMLitem> Item { get; set; } = new List<GlobalSettingXMLitem>();
    }

    /// <summary> An item of a settings XML file: name and value text.</summary>
    public class GlobalSettingXMLitem
    {
        [XmlAttribute]
        public string Name { get; set; }

        [XmlAttribute]
        public string Value { get; set; }

        public GlobalSettingXMLitem()
        {
        }

        public GlobalSettingXMLitem(string name, string value)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// A user as offered for selection (settings copy): display text "login (name)", the user index,
    /// the role bits and whether the user is active.
    /// </summary>
    public class UserSelector
    {
        public string Text { get; private set; }
        public long Index { get; private set; }
        public long Role { get; private set; }
        public bool IsActive { get; private set; }

        public UserSelector(string text, long index, long role, bool isActive)
        {
            Text = text;
            Index = index;
            Role = role;
            IsActive = isActive;
        }

        public override string ToString()
        {
            return Text;
        }
    }
}
