using System;
using System.Collections.Generic;
using System.Linq;

namespace QuameTix.Protocols.MB
{
    public static class JalvirixMb
    {
        public static readonly string[] FormatDescriptions = { "Unsigned", "Signed (C2)", "Signed (C1)", "Float", "Bitfield" };
        public static readonly string[] ReadWriteDescriptions = { "R", "W", "R/W" };
        public static readonly string[] FunctionDescriptions = { "3: Read Holding Registers", "4: Read Input Registers", "3/6/16: Read/Write Holding Registers", "1: Read Coils", "2: Read Discrete Inputs", "1/5/15: Read/Write Coils" };

        /// <summary>
        /// Lowest slave address from firstAddress upward that no device of the list uses.
        /// </summary>
        public static int GetFirstFreeAddress(List<MbmDevice> devices, int firstAddress)
        {
            int address = firstAddress;
            while (devices.Any(x => x.SlaveIndex == address))
            {
                address++;
            }
            return address;
        }

        /// <summary>
        /// baseName followed by the slave address, e.g. "Device3"; when that name is taken a
        /// counter is added, "Device3_1", "Device3_2" ...
        /// </summary>
        public static string GetFirstFreeDeviceName(string baseName, List<MbmDevice> devices, int slaveIndex)
        {
            string name = baseName + slaveIndex.ToString();
            int counter = 1;
            string candidate = name;
            while (devices.Any(x => x.Name == candidate))
            {
                candidate = name + "_" + counter.ToString();
                counter++;
            }
            return candidate;
        }

        /// <summary>
        /// baseName followed by the first number from firstIndex upward that gives a name no node
        /// has, e.g. "Node0", then "Node1".
        /// </summary>
        public static string GetFirstFreeTCPNodeName(string baseName, List<MbmTcpNode> nodes, int firstIndex)
        {
            int index = firstIndex;
            while (nodes.Any(x => x.Description == baseName + index.ToString()))
            {
                index++;
            }
            return baseName + index.ToString();
        }

        /// <summary>
        /// Modbus function number used to read the object, and the one used to write it (0 when
        /// the object cannot be written). Values longer than one register are written with the
        /// multiple-write function.
        /// </summary>
        public static byte GetReadFunctionNumber(FunctionCodes function)
        {
            switch (function)
            {
                case FunctionCodes.READ_INPUT_REGISTER: return 4;
                case FunctionCodes.READ_COILS:
                case FunctionCodes.WRITE_COILS: return 1;
                case FunctionCodes.READ_DISCRETE_INPUTS: return 2;
                default: return 3;
            }
        }

        public static byte GetWriteFunctionNumber(FunctionCodes function, int registersCount)
        {
            switch (function)
            {
                case FunctionCodes.WRITE_HOLDING_REGISTER: return (byte)(registersCount > 1 ? 16 : 6);
                case FunctionCodes.WRITE_COILS: return 5;
                default: return 0;
            }
        }

        /// <summary>
        /// Only holding registers and coils can be written by the master.
        /// </summary>
        public static bool IsWritableFunction(FunctionCodes function)
        {
            return function == FunctionCodes.WRITE_HOLDING_REGISTER || function == FunctionCodes.WRITE_COILS;
        }

        /// <summary>
        /// Preset of a data coding combo that matches the serial settings: 0 8N1, 1 8E1, 2 8O1,
        /// 3 8N2, -1 for any other.
        /// </summary>
        public static int GetDataTypeIndex(int dataBits, int parity, int stopBits)
        {
            int[] presetOfParity = { 0, 2, 1 };
            if (dataBits != 8 || parity < 0 || parity > 2)
            {
                return -1;
            }
            if (stopBits == 1)
            {
                return presetOfParity[parity];
            }
            return stopBits == 2 && parity == 0 ? 3 : -1;
        }

        /// <summary>
        /// Position of a description in one of the lists above, -1 when the text is not one of
        /// them. A plain number is also taken as the position.
        /// </summary>
        public static int ParseDescription(string[] descriptions, string text)
        {
            int index = Array.IndexOf(descriptions, text);
            if (index == -1 && Int32.TryParse(text, out int number) && number >= 0 && number < descriptions.Length)
            {
                index = number;
            }
            return index;
        }
    }
}
