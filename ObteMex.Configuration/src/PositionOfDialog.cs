/*
 * Dialog position kept as X and Y elements; the parameterless constructor exists because
 * XmlSerializer needs one to create instances.
 */
using System;
using System.Xml.Serialization;

namespace ObteMex.Configuration
{
    [Serializable]
    public class PositionOfDialog
    {
        [XmlElement("X", IsNullable = false)]
        public int X { get; set; }
        [XmlElement("Y", IsNullable = false)]
        public int Y { get; set; }

        public PositionOfDialog(int x, int y)
        {
            X = x;
            Y = y;
        }

        public PositionOfDialog()
        {

        }
    }
}
