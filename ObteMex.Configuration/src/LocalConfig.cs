/*
 * Per-user settings that XmlSerializer reads from and writes to the local configuration file, each
 * property becoming an element; ConfigManager takes PathToGlobalConfig from it to locate the
 * global file.
 */
using System;
using System.Xml.Serialization;

namespace ObteMex.Configuration
{
    [Serializable]
    public class LocalConfig : ILocalConfig
    {
        public string PathToGlobalConfig { get; set; }
        public string CustomerNumber { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string PartsDbIndex { get; set; }
        public int UpdateIntervalInDays { get; set; }
        /// <summary>
        /// Not in ILocalConfig, so code holding only the interface cannot reach it.
        /// </summary>
        public DateTime DateOfLastUpdate { get; set; }
        [XmlElement("HeightOfDialog", IsNullable = false)]
        public int HeightOfDialog { get; set; }
        [XmlElement("WidthOfDialog", IsNullable = false )]
        public int WidthOfDialog { get; set; }
        [XmlElement("PositionOfDialog", IsNullable = false )]
        public PositionOfDialog PositionOfDialog { get; set; }

        public LocalConfig()
        {
            // Gives a new instance a non-null position before any file is read.
            PositionOfDialog = new PositionOfDialog();
        }
    }
}
