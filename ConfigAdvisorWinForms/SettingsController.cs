/*
 * Loads and saves the application settings as one SettingsObj in an XML file in the current
 * directory, through a lazily created single instance. The Settings property loads on first read
 * and keeps the object; Save validates, writes the file and only then replaces the kept object.
 */
using System;
using System.IO;

using System.Xml.Serialization;
using ConfigAdvisorWinForms.Properties;

namespace ConfigAdvisorWinForms
{
    public class SettingsController
    {
        /// <summary>
        /// Resolved once, from the current directory at the moment the instance is built.
        /// </summary>
        private readonly string PATH = Path.Combine(Environment.CurrentDirectory, Resources.SETTINGS_FILE);

        private static SettingsController _instance;
        private SettingsObj _settings;

        private SettingsController()
        {
        }

        public static SettingsController Instance
        {
            get
            {
                if (_instance == null)
                {
                    _instance = new SettingsController();
                }
                return _instance;
            }
        }

        /// <summary>
        /// When loading fails the field stays null and null is returned, so the next read tries the
        /// file again.
        /// </summary>
        public SettingsObj Settings
        {
            get 
            {
                if (_settings == null)
                {
                    _settings = Load();
                }
                return _settings;
            }
        }

        /// <summary>
        /// A null argument throws ArgumentNullException; Validate runs before writing and whatever
        /// it throws is passed on. A write failure becomes InvalidOperationException and leaves the
        /// kept settings unchanged.
        /// </summary>
        public bool Save(SettingsObj settings)
        {
            bool saveOK = false;

            if (settings != null)
            {
                settings.Validate();
            }
            else
            {
                throw new ArgumentNullException();
            }

            try
            {
                SerializeToXML(settings);
                _settings = settings;
                saveOK = true;
            }
            catch (Exception)
            {
                throw new InvalidOperationException();
            }
            return saveOK;
        }

        /// <summary>
        /// Any exception from reading, including malformed XML, is turned into null.
        /// </summary>
        private SettingsObj Load()
        {
            try
            {
                _settings = DeserializeFromXML();
            }
            catch (Exception)
            {
                _settings = null;
            }

            return _settings;
        }

        private void SerializeToXML(SettingsObj settings)
        {
            XmlSerializer ser = new XmlSerializer(typeof(SettingsObj));
            using (TextWriter textWriter = new StreamWriter(PATH))
            {
                ser.Serialize(textWriter, settings);
            }
        }

        private SettingsObj DeserializeFromXML()
        {
            SettingsObj settings = null;
            XmlSerializer ser = new XmlSerializer(typeof(SettingsObj));
            // A missing file gives a default SettingsObj, which is not written to disk; an empty
            // file gives null.
            if (File.Exists(PATH))
            {
                using (TextReader textReader = new StreamReader(PATH))
                {
                    if (textReader.Peek() != -1)
                    {
                        settings = (SettingsObj)ser.Deserialize(textReader);
                    }
                }
            }
            else
            {
                settings = new SettingsObj();
            }
            return settings;
        }
    }
}
