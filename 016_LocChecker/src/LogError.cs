/*
 * Holds one logged entry: a numeric code, the text that gets printed, a category and a severity.
 * The default constructor starts with level None and empty text.
 */
using System;

namespace LocChecker
{
    public class LogError
    {
        private int id;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }

        private string message;
        public string Message
        {
            get { return message; }
            // The setters ignore null or empty values and keep the old text. The four-argument
            // constructor stores whatever it is given, null included.
            set { if (!String.IsNullOrEmpty(value)) { message = value; }}
        }

        private string type;
        public string Type
        {
            get { return type; }
            set { if (!String.IsNullOrEmpty(value)) { type = value; }}
        }

        private string level;
        public string Level
        {
            get { return level; }
            set { if (!String.IsNullOrEmpty(value)) { level = value; }}
        }

        // -------------- Constructor --------------
        public LogError()
        {
            this.id = 0;
            this.message = "";
            this.type = "";
            this.level = "None";
        }

        public LogError(int id, string message, string type, string level)
        {
            this.id = id;
            this.message = message;
            this.type = type;
            this.level = level;
        }
    }
}
