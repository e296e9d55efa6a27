/*
 * An immutable message with a severity level, where the one-argument constructor uses
 * MessageLevel.Information. Both fields are readonly and set only in the constructor, so a message
 * never changes after it is created.
 */
namespace BeldeVel
{
    public sealed class ResultMessage
    {
        private readonly MessageLevel level;
        private readonly string message = string.Empty;

        public ResultMessage(string message, MessageLevel level)
        {
            this.message = message;
            this.level = level;
        }

        public ResultMessage(string message) : this(message, MessageLevel.Information) { }

        public string Message
        {
            get { return this.message; }
        }

        public MessageLevel Level
        {
            get { return this.level; }
        }
    }
}
