using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml.Linq;

namespace Galvira.SmartCard
{
    public enum CardTerminalType
    {
        Other,
        PcSc,
        CtApi,
        MCard,
    }

    public interface ICardTerminal : IDisposable
    {
        string InternalName { get; }
    }

    /// <summary>
    /// A card terminal that can take a PIN on its own PIN pad (secure PIN entry).
    /// </summary>
    public interface ICardTerminalClass2 : ICardTerminal
    {
    }

    /// <summary>
    /// The settings of a CT-API card terminal: the vendor's CT-API DLL and the port number it is opened on.
    /// </summary>
    public class CardCtApiConfig
    {
        public string CtApiDll { get; set; }

        public int CtApiPort { get; set; }

        /// <summary>
        /// Reads the text Save gave: the port, a ';', the DLL.
        /// </summary>
        public void Load(string sConfig)
        {
            int i = sConfig.IndexOf(';');
            CtApiPort = int.Parse(sConfig.Substring(0, i));
            CtApiDll = sConfig.Substring(i + 1);
        }

        public string Save()
        {
            return CtApiPort + ";" + CtApiDll;
        }
    }

    /// <summary>
    /// One registered card terminal: its name, the class (and assembly; null is this library) that drives it, and its
    /// settings (Config: the PC/SC reader name, or a CardCtApiConfig's text).
    /// </summary>
    public class CardTerminalConfig
    {
        public const string CtApiClassName = "Galvira.SmartCard.CardCtApiTerminal";
        public const string MCardClassName = "Galvira.SmartCard.MCard.MCardCardTerminal";

        public CardTerminalConfig(string sAssignedName)
        {
            AssignedName = sAssignedName;
        }

        public string AssignedName { get; private set; }

        public string AssemblyName { get; set; }

        public string ClassName { get; set; }

        public string Config { get; set; }

        public bool Enabled { get; set; }

        public bool UseSecurePin { get; set; }

        /// <summary>
        /// Why the last Create gave no terminal; null when it gave one.
        /// </summary>
        public string ErrorInfo { get; private set; }

        public CardTerminalType Type
        {
            get
            {
                if (ClassName == typeof(CardPcScTerminal).FullName)
                    return CardTerminalType.PcSc;
                if (ClassName == CtApiClassName)
                    return CardTerminalType.CtApi;
                if (ClassName == MCardClassName)
                    return CardTerminalType.MCard;
                return CardTerminalType.Other;
            }
        }

        /// <summary>
        /// Creates the terminal by its assembly and class name and opens it on the reader Config names; null, with the
        /// reason in ErrorInfo, when that fails. A CT-API terminal would load its vendor's DLL: none is loaded here.
        /// </summary>
        public ICardTerminal Create()
        {
            ErrorInfo = null;
            try
            {
                if (CardTerminalType.CtApi == Type)
                {
                    CardCtApiConfig aCtApiConfig = new CardCtApiConfig();
                    aCtApiConfig.Load(Config);
                    throw new NotSupportedException("The CT-API driver " + aCtApiConfig.CtApiDll + " (port " + aCtApiConfig.CtApiPort +
                        ") is not loaded: this library drives PC/SC card terminals only.");
                }
                Assembly aAssembly = (null == AssemblyName) ? typeof(CardTerminalConfig).Assembly : Assembly.Load(AssemblyName);
                CardPcScTerminal aTerminal = (CardPcScTerminal)Activator.CreateInstance(aAssembly.GetType(ClassName, true));
                aTerminal.Open(Config);
                return aTerminal;
            }
            catch (Exception e)
            {
                ErrorInfo = e.Message;
                return null;
            }
        }
    }

    /// <summary>
    /// The card terminals known to the library, by name, saved in an XML file. Register and Revoke save it; a
    /// changed config is saved by SaveRegistry.
    /// </summary>
    public class CardTerminalRegistry : IEnumerable<CardTerminalConfig>
    {
        /// <summary>
        /// The registry saved in the file, empty when there is none yet.
        /// </summary>
        public CardTerminalRegistry(string sFileName)
        {
            m_sFileName = sFileName;
            if (!File.Exists(sFileName))
                return;
            foreach (XElement x in XDocument.Load(sFileName).Root.Elements("CardTerminal"))
            {
                CardTerminalConfig aCtConfig = new CardTerminalConfig((string)x.Attribute("Name"));
                aCtConfig.AssemblyName = (string)x.Attribute("AssemblyName");
                aCtConfig.ClassName = (string)x.Attribute("ClassName");
                aCtConfig.Config = (string)x.Attribute("Config");
                aCtConfig.Enabled = (bool)x.Attribute("Enabled");
                aCtConfig.UseSecurePin = (bool)x.Attribute("UseSecurePin");
                m_aConfigs.Add(aCtConfig.AssignedName, aCtConfig);
            }
        }

        public bool IsRegistered(string sAssignedName)
        {
            return m_aConfigs.ContainsKey(sAssignedName);
        }

        /// <summary>
        /// The terminal of that name, null when none is registered under it.
        /// </summary>
        public CardTerminalConfig GetRegistered(string sAssignedName)
        {
            CardTerminalConfig aCtConfig;
            m_aConfigs.TryGetValue(sAssignedName, out aCtConfig);
            return aCtConfig;
        }

        public void Register(CardTerminalConfig aCtConfig)
        {
            m_aConfigs.Add(aCtConfig.AssignedName, aCtConfig);
            SaveRegistry();
        }

        public void Revoke(CardTerminalConfig aCtConfig)
        {
            m_aConfigs.Remove(aCtConfig.AssignedName);
            SaveRegistry();
        }

        public void SaveRegistry()
        {
            XElement x = new XElement("CardTerminalRegistry");
            foreach (CardTerminalConfig c in m_aConfigs.Values)
                x.Add(new XElement("CardTerminal", new XAttribute("Name", c.AssignedName),
                    (null == c.AssemblyName) ? null : new XAttribute("AssemblyName", c.AssemblyName),
                    (null == c.ClassName) ? null : new XAttribute("ClassName", c.ClassName),
                    (null == c.Config) ? null : new XAttribute("Config", c.Config),
                    new XAttribute("Enabled", c.Enabled), new XAttribute("UseSecurePin", c.UseSecurePin)));
            x.Save(m_sFileName);
        }

        public IEnumerator<CardTerminalConfig> GetEnumerator()
        {
            return m_aConfigs.Values.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        private readonly string m_sFileName;
        private readonly Dictionary<string, CardTerminalConfig> m_aConfigs = new Dictionary<string, CardTerminalConfig>();
    }
}
