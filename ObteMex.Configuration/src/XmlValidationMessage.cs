namespace ObteMex.Configuration
{
    public class XmlValidationMessage
    {
        /// <summary>
        /// Declaration order gives Info 0, Warning 1, Error 2.
        /// </summary>
        public enum MessageType { Info, Warning, Error };

        public XmlValidationMessage(MessageType type, string message)
        {
            Type = type;
            Message = message;
        }

        /// <summary>
        /// Get and set message type
        /// </summary>
        public MessageType Type { get; set; }
        
        /// <summary>
        /// Read message
        /// </summary>
        public string Message { get; private set; }
    }
}
