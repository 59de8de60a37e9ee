/*
 * A StringWriter whose Encoding property reports the encoding given to the constructor instead of
 * the base writer's default.
 */
using System.Text;

namespace QuameTix
{
    public class StringWriterWithEncoding : System.IO.StringWriter
    {
        private System.Text.Encoding encoding;

        public StringWriterWithEncoding(System.Text.Encoding encoding)
        {
            this.encoding = encoding;
        }

        public override System.Text.Encoding Encoding
        {
            get { return this.encoding; }
        }
    }
}
