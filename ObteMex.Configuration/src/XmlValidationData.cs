using System;
using System.Collections.Generic;

namespace ObteMex.Configuration
{
    /// <summary>
    /// Starts with no list; it is created on the first Add and emptied when the configuration is
    /// initialized again.
    /// </summary>
    public class XmlValidationData
    {
        /// <summary>
        /// Validation message which contains data about error, warning or info 
        /// and what was the error, warning or info
        /// </summary>
        public List<XmlValidationMessage> XmlValidationMessages { get; private set; }
        
        /// <summary>
        /// Check there are any informations equal: Error, Warning or Info
        /// </summary>
        public bool HasData => XmlValidationMessages != null;
        
        /// <summary>
        /// Check any validation with type error
        /// </summary>
        public bool ContainsError => DataType == XmlValidationMessage.MessageType.Error;

        /// <summary>
        /// Check any validation with type warning
        /// </summary>
        public bool ContainsWarning => XmlValidationMessages != null && XmlValidationMessages.Exists(message => message.Type == XmlValidationMessage.MessageType.Warning);

        /// <summary>
        /// Return type of messages validation data.
        /// Check which messages are present in the data and return the highest priority error type.
        /// Return priority order: Error --> Warning --> Info
        /// </summary>
        public XmlValidationMessage.MessageType DataType
        {
            get
            {
                // No messages reads as Info, so empty data looks like info-only data.
                if (XmlValidationMessages == null)
                {
                    return XmlValidationMessage.MessageType.Info;
                }

                if (XmlValidationMessages.Exists(message => message.Type == XmlValidationMessage.MessageType.Error))
                {
                    return XmlValidationMessage.MessageType.Error;
                }

                if (XmlValidationMessages.Exists(message => message.Type == XmlValidationMessage.MessageType.Warning))
                {
                    return XmlValidationMessage.MessageType.Warning;
                }

                return XmlValidationMessage.MessageType.Info;
            }
        }

        /// <summary>
        /// Add next error, warning or info validation message 
        /// </summary>
        /// <param name="messageType">Type of validation message</param>
        /// <param name="value">Validation message</param>
        public void Add(XmlValidationMessage.MessageType messageType, string value)
        {
            if (XmlValidationMessages == null)
            {
                XmlValidationMessages = new List<XmlValidationMessage>();
            }

            XmlValidationMessages.Add(new XmlValidationMessage(messageType, value));
        }
    }
}
