using System;
using System.Collections.Generic;
using System.IO;

namespace QuameTix.Protocols.LON
{
    /// <summary>
    /// Defaults of the LON devices and the reading of the network variables of a device from its
    /// external interface file (XIF).
    /// </summary>
    public static class JalvirixLon
    {
        /// <summary>
        /// SNVT_switch: a state and a level, shown on the other side as a binary object.
        /// </summary>
        public const int SNVT_SWITCH = 95;

        /// <summary>
        /// A device at position index of the list, named after it, in subnet 1 with node index + 1.
        /// </summary>
        public static LonDevice CreateDefaultDevice(int index)
        {
            return new LonDevice()
            {
                index = index,
                name = "LON_Device_" + index,
                enabled = true,
                subnet = 1,
                node = index % 127 + 1
            };
        }

        /// <summary>
        /// The network variables of a XIF file, in file order. Each one starts with a line
        /// "VAR &lt;name&gt; &lt;index&gt; ...", followed by its flags line (the second number is the
        /// direction: 0 input, 1 output), its self-documentation lines (starting with a quote)
        /// and the line "&lt;SNVT number&gt; * &lt;elements&gt;". Null when the file has no variables
        /// or a variable is incomplete.
        /// </summary>
        public static List<LonObject> ReadXifVariables(string filePath)
        {
            try
            {
                string[] lines = File.ReadAllLines(filePath);
                List<LonObject> variables = new List<LonObject>();
                for (int i = 0; i < lines.Length; i++)
                {
                    string[] varTokens = lines[i].Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    if (varTokens.Length < 3 || varTokens[0] != "VAR")
                    {
                        continue;
                    }
                    string[] flags = lines[++i].Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    do
                    {
                        i++;
                    }
                    while (lines[i].TrimStart().StartsWith("\""));
                    string[] typeTokens = lines[i].Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                    variables.Add(new LonObject()
                    {
                        nvName = varTokens[1],
                        nvIndex = Convert.ToInt32(varTokens[2]),
                        rwMode = flags[1] == "1" ? LonReadWrite.READ : LonReadWrite.WRITE,
                        snvtNumber = Convert.ToInt32(typeTokens[0])
                    });
                }
                return variables.Count > 0 ? variables : null;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError(ex);
                return null;
            }
        }
    }
}
