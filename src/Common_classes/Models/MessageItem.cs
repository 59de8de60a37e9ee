namespace QuameTix.Common_classes.Models
{
    /// <summary>
    /// One line of a diagnostic list: its text and its category.
    /// </summary>
    public class MessageItem
    {
        public string message;
        public MessageCategory category;

        public MessageItem(string message, MessageCategory category)
        {
            this.message = message;
            this.category = category;
        }

        public override string ToString()
        {
            return message;
        }
    }
}
