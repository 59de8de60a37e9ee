using System;

namespace QuameTix.Common.Exceptions
{
    /// <summary>
    /// An error of the program's own that it logs; StackTrace can be set to name the place that
    /// raised it when the exception is logged without being thrown.
    /// </summary>
    public class JalvirixException : Exception
    {
        private string _stackTrace;

        public JalvirixException(string message) : base(message)
        {
        }

        public new string StackTrace
        {
            get { return _stackTrace ?? base.StackTrace; }
            set { _stackTrace = value; }
        }
    }
}
