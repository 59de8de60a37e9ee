/*
 * Static helpers that convert KNX addresses, data point types (DPTs) and communication object
 * flags between the text shown in the configuration grids and the 16-bit values the program
 * stores. Group addresses are read from and printed as plain numbers, two-level main/middle text
 * or three-level main/middle/sub text. Physical addresses use dotted main.middle.sub text with 4,
 * 4 and 8 bits. A DPT code keeps the main number in its high byte and the sub number in its low
 * byte, with 255 meaning the generic "x" entry. The shared dptSpecificSelection setting decides
 * whether types 10, 11, 23 and 232 appear in combo lists, description lookups and IsEnabledDPT.
 * Other helpers pack flags and priority two bytes per object into an XBL node, map ETS import rows
 * and BACnet types to flags and default DPTs, and check typed values against their DPT range to
 * build signal viewer lines.
 */
using QuameTix.Protocols.BAC;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace QuameTix.Protocols.KNX
{
    /// <summary>
    /// Static class with useful methods for JalvirixKnx functions 
    /// </summary>
    public static class JalvirixKnx
    {
        /// <summary>
        /// Priority labels have the form "digit: name". GetPriorityFromString returns the digit
        /// before the colon, so each label's text and number must stay in step. GetPriorityStrings
        /// lists the labels in this order, so each label's position equals its digit.
        /// </summary>
        private const string SYSTEM_PRIORITY_STRING = "0: System";
        private const string NORMAL_PRIORITY_STRING = "1: Normal";
        private const string URGENT_PRIORITY_STRING = "2: Urgent";
        private const string LOW_PRIORITY_STRING = "3: Low";
        /// <summary>
        /// Upper bound for plain-number addresses: the largest 16-bit value.
        /// </summary>
        private const int MAX_USHORT = 65535;

        /// <summary>
        /// Process-wide mode read by AddAllDPTItemsToCombo, AddSpecificDPTItemsToCombo,
        /// GetDPTDescriptionFromValueString and IsEnabledDPT. Changing it affects every later call,
        /// so set it before any grid cells are filled.
        /// </summary>
        public static DPTSpecificSelection dptSpecificSelection { get; set; }

        /// <summary>
        /// Converts a string representation of a KNX address into a 16- bit address.
        /// </summary>
        /// <param name="s">The string</param>
        /// <returns>Whether the conversion was succesful</returns>
        public static bool ConvertStringToKNXAddress(String s, out UInt16 address)
        {
            // Accepts three forms. Two-level "main/middle" allows main 0–31 and middle 0–2047.
            // Three-level "main/middle/sub" allows main 0–31, middle 0–7 and sub 0–255. The third
            // form is a plain decimal number. Main always takes the top five bits, so the largest
            // text form, "31/2047" or "31/7/255", gives exactly 65535. Whenever false is returned,
            // address is 0.
            try
            {
                // Null and empty text are rejected before any parsing.
                if (String.IsNullOrEmpty(s))
                {
                    address = 0;
                    return false;
                }
                address = 0;
                int main = 0, middle = 0, sub = 0;
                ushort stringValue = 0;

                // A dot marks dotted physical-address text such as "1.1.3", which
                // ConvertStringToPhysicalKNXAddress handles. It is rejected here before any number
                // parsing.
                if (s.Contains("."))
                {
                    return false;
                }

                if (s.Contains("/"))
                {
                    char separator = '/';

                    String[] subs = s.Split(separator);
                    if (subs.Count() == 2)
                    {
                        // The TryParse calls only check that each part is a 0–65535 number,
                        // stopping at the first failure. The value left in stringValue is
                        // discarded, and the parts are parsed again below.
                        if (!(UInt16.TryParse(subs[0], out stringValue) && UInt16.TryParse(subs[1], out stringValue)))
                            return false;
                        // Two-level range limits: main must fit in 5 bits and middle in 11 bits,
                        // so "32/0" and "1/2048" both fail.
                        if (Convert.ToInt32(subs[0]) > 31 || Convert.ToInt32(subs[1]) > 2047)
                            return false;

                        main = Convert.ToInt32(subs[0]);
                        middle = Convert.ToInt32(subs[1]);
                        // Appending eleven zeros to main's binary digits shifts it left by 11
                        // bits, which multiplies it by 2048. For "1/100" this gives 2048 + 100 =
                        // 2148.
                        String strMain = Convert.ToString(main, 2);
                        strMain = strMain + "00000000000";
                        int mainInt = Convert.ToInt32(strMain, 2);
                        address = (UInt16)(mainInt + middle);

                        // Rejects "0/0", the only two-level text that maps to 0.
                        return address > 0;
                    }
                    else if (subs.Count() == 3)
                    {
                        // Each of the three parts must parse as a 0–65535 number before the
                        // narrower limits below are applied.
                        if (!(UInt16.TryParse(subs[0], out stringValue) && UInt16.TryParse(subs[1], out stringValue) && UInt16.TryParse(subs[2], out stringValue)))
                            return false;
                        // Three-level limits: main fits in 5 bits, middle in 3 bits and sub in 8
                        // bits. So "1/8/0" and "1/0/256" fail.
                        if (Convert.ToInt32(subs[0]) > 31 || Convert.ToInt32(subs[1]) > 7 || Convert.ToInt32(subs[2]) > 255)
                            return false;

                        main = Convert.ToInt32(subs[0]);
                        middle = Convert.ToInt32(subs[1]);
                        sub = Convert.ToInt32(subs[2]);

                        String strMain = Convert.ToString(main, 2);
                        String strMiddle = Convert.ToString(middle, 2);

                        // Main is shifted left by 11 bits and middle by 8, then sub is added.
                        // "1/2/3" gives 2048 + 512 + 3 = 2563, and ConvertKNXAddressToString at
                        // level 3 turns 2563 back into "1/2/3".
                        String strLocal = strMain + "00000000000";
                        String strMid = strMiddle + "00000000";

                        int localInt = Convert.ToInt32(strLocal, 2);
                        int midInt = Convert.ToInt32(strMid, 2);

                        int subInt = Convert.ToInt32(subs[2]);
                        address = (UInt16)(localInt + midInt + subInt);

                        return address > 0;
                    }
                    else
                    {
                        // A single slash-free part cannot reach this point, so here the text has
                        // four or more slash-separated parts, which is an error.
                        return false;
                    }
                }

                // Without a slash, the text must be a plain number from 1 to 65535. Negative,
                // larger and non-numeric text fails TryParse, which also sets address to 0.
                if (UInt16.TryParse(s, out address))
                {
                    if (address > MAX_USHORT || address == 0)
                        return false;

                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                // Conversion exceptions are logged and reported as an invalid address, so they
                // never reach the caller.
                JalvirixLog.WriteError("Unable to ConvertStringToKNXAddress: " + ex.Message);
                address = 0;
                return false;
            }
        }

        /// <summary>
        /// Converts an address into a string in the specified levels: 
        /// </summary>
        /// <param name="address">The address</param>
        /// <param name="level">Number of levels. Maximum is 3</param>
        /// <returns></returns>
        public static String ConvertKNXAddressToString(int address, int level, bool extended = false)
        {
            ushort addressUShort = 0;

            // Parsing address's own text as a ushort limits it to 1–65535. Negative numbers,
            // larger numbers and 0 all give an empty string.
            if (!ushort.TryParse(address.ToString(), out addressUShort) || address == 0) { return ""; }
            // Without extended, anything above 32767 (a main group of 16 or more) also gives empty
            // text.
            if (!extended && addressUShort > 32767) { return ""; }

            // Level 1 prints the raw decimal. Level 2 splits the value into main (top 5 bits) and
            // an 11-bit middle. Level 3, and any other level, splits it into main, a 3-bit middle
            // and an 8-bit sub.
            switch (level)
            {
                case 1:
                    {
                        return address.ToString();
                    }
                case 2:
                    {
                        // For 2148, main = 2148 / 2048 = 1 and middle = 2148 − 2048 = 100, giving
                        // "1/100". This reverses the two-level parse in ConvertStringToKNXAddress.
                        int main = address / 2048;
                        int middle = address - (main * 2048);
                        return main.ToString() + "/" + middle.ToString();
                    }
                case 3:
                    {
                        // For 2563, main = 1, middle = (2563 − 2048) / 256 = 2 and sub = 2563 −
                        // 2048 − 512 = 3, giving "1/2/3".
                        int main = address / 2048;
                        int middle = (address - (main * 2048)) / 256;
                        int sub = address - (main * 2048) - middle * 256;
                        return main.ToString() + "/" + middle.ToString() + "/" + sub.ToString();
                    }
                default:
                    {
                        // Levels other than 1, 2 and 3, including 0 and negative levels, use the
                        // three-level form.
                        int main = address / 2048;
                        int middle = (address - (main * 2048)) / 256;
                        int sub = address - (main * 2048) - middle * 256;
                        return main.ToString() + "/" + middle.ToString() + "/" + sub.ToString();
                    }
            }
        }

        /// <summary>
        /// Extracts the group addresses from a german KNX format string
        /// </summary>
        /// <param name="groupAddress">1/1/1, 1/2/2, etc</param>
        /// <returns></returns>
        public static List<GroupAddress> ExtractGroupAddress(String groupAddress, char separator = ',')
        {
            List<GroupAddress> extractedAddr = new List<GroupAddress>();
            // Null or empty text yields an empty list, never null.
            if (String.IsNullOrEmpty(groupAddress)) { return extractedAddr; }

            // Each piece is trimmed before conversion, so "1/1/1, 1/2/2" works with spaces after
            // the commas. Pieces that fail conversion are dropped silently, whereas
            // ValidKNXAddresses rejects the whole string. Duplicate addresses are kept.
            String[] addresses = groupAddress.Split(separator);
            foreach (String address in addresses)
            {
                GroupAddress gaddr = new GroupAddress();
                UInt16 intAddress;
                bool validAddress = ConvertStringToKNXAddress(address.Trim(), out intAddress);

                if (validAddress)
                {
                    gaddr.Address = intAddress;
                    // AddressString keeps the trimmed text as typed, so a plain number stays a
                    // number and a three-level address stays slash-separated. GetListeningGAString
                    // joins these strings back together with commas.
                    gaddr.AddressString = address.Trim();
                    if (gaddr.Address != 0)
                    {
                        extractedAddr.Add(gaddr);
                    }
                }
            }
            return extractedAddr;
        }

        /// <summary>
        /// Converts a physical address into its dotted string representation (main.middle.sub)
        /// </summary>
        /// <param name="physicalAddress">The physical address</param>
        /// <returns></returns>
        public static String ConvertKNXPhysicalAddressToString(int physicalAddress)
        {
            String main;
            String subMiddle;

            String sub = " ";

            UInt16 physicalAddressUShort = 0;

            // Only values from 1 to 65535 are printed. Zero, negative and larger values give an
            // empty string.
            if (!UInt16.TryParse(physicalAddress.ToString(), out physicalAddressUShort) || physicalAddress == 0)
            {
                return "";
            }

            // Physical addresses split into 4, 4 and 8 bits. Main is the address divided by 4096,
            // and middle is the next 4 bits. For 4355, main = 1 and middle = (4355 − 4096) / 256 =
            // 1.
            int mainInt = physicalAddress / 4096;
            int middleInteger = (physicalAddress - mainInt * 4096) / 256;
            main = mainInt.ToString();
            subMiddle = middleInteger.ToString();
            // Appending twelve and eight zeros multiplies main by 4096 and middle by 256. What
            // remains is the 8-bit sub: 4355 − 4096 − 256 = 3, so the result is "1.1.3".
            String binaryMain = Convert.ToString(mainInt, 2) + "000000000000";
            String binaryMiddle = Convert.ToString(middleInteger, 2) + "00000000";
            int main1 = Convert.ToInt32(binaryMain, 2);
            int middle1 = Convert.ToInt32(binaryMiddle, 2);
            sub = Convert.ToString(physicalAddress - main1 - middle1);

            return main + "." + subMiddle + "." + sub;
        }

        /// <summary>
        /// Converts a string representation of a KNX physical address into a 16- bit address. Returns -1 if invalid
        /// </summary>
        /// <param name="s">The string</param>
        /// <returns></returns>
        public static int ConvertStringToPhysicalKNXAddress(String s)
        {
            try
            {
                // Empty text and "0" are rejected up front. Null passes this check but fails
                // validation below, so -1 is the only failure value.
                if (s == "" || s == "0")
                {
                    return -1;
                }

                char separator = '.';

                String errorMessage;
                // Validation runs first, so the splitting below can assume the text is either a
                // single number from 1 to 65535 or three dotted parts no larger than 15.15.255.
                bool valid = IsValidKNXPhysicalAddress(s, out errorMessage);
                if (!valid)
                {
                    return -1;
                }


                //if single direction
                if (!s.Contains(separator))
                {
                    // A plain number is returned as is; the validator has already checked its
                    // range.
                    return (UInt16)Convert.ToInt32(s);
                }

                String[] subs = s.Split(separator);

                // Main is shifted left by 12 bits and middle by 8, then sub is added. "1.1.3"
                // gives 4096 + 256 + 3 = 4355, the reverse of ConvertKNXPhysicalAddressToString.
                String strMain = Convert.ToString(Convert.ToInt32(subs[0]), 2);
                String strMiddle = Convert.ToString(Convert.ToInt32(subs[1]), 2);
                String strMain1 = strMain + "000000000000";
                strMiddle = strMiddle + "00000000";
                int mainInt = Convert.ToInt32(strMain1, 2);
                int middleInt = Convert.ToInt32(strMiddle, 2);
                int textInt = Convert.ToInt32(subs[2]);
                return mainInt + middleInt + textInt;
            }
            catch (Exception ex)
            {
                // Exceptions are logged and returned as -1, the same value as a failed validation.
                JalvirixLog.WriteError("Unable to ConvertStringToPhysicalKNXAddress: " + ex.Message);
                return -1;
            }
        }

        /// <summary>
        /// Checks if the specified input matchs the expected value
        /// </summary>
        /// <param name="input">If empty</param>
        /// <param name="expectedValue">if matches the expected value</param>
        /// <returns></returns>
        public static bool IsValidFlag(String input, String expectedValue)
        {
            // Blank or whitespace-only input counts as valid. So does an exact, case-sensitive
            // match after trimming: " W " against "W" is true, but "w" is false. Null is not
            // trimmed and matches only when expectedValue is also null.
            if (input != null) { input = input.Trim(); }
            return (input == expectedValue || input == "");
        }

        public static int GetPriorityFromString(String v)
        {
            // Only the four exact labels are accepted, with no trimming. The digit before the
            // colon is the priority, so "2: Urgent" gives 2. Null and any other text give -1; a
            // negative priority makes ConvertKNXFlagsToByte return null.
            if (v != null)
            {
                if (v == SYSTEM_PRIORITY_STRING || v == NORMAL_PRIORITY_STRING || v == URGENT_PRIORITY_STRING || v == LOW_PRIORITY_STRING)
                {
                    return Convert.ToInt32(v.Substring(0, v.IndexOf(":")));
                }
            }
            return -1;
        }

        public static bool ValidKNXAddresses(String input)
        {
            try
            {
                // Null or empty text counts as valid, meaning no addresses. CheckKNXAddresses
                // differs: it treats null as invalid and also accepts "0".
                if (input == "" || input == null) { return true; }
                UInt16 address;
                // Pieces are passed on untrimmed. An empty piece, such as one after a trailing
                // comma, fails and makes the whole string invalid. The loop stops at the first bad
                // piece.
                string[] addrs = input.Split(',');
                bool flag;
                foreach (String s in addrs)
                {
                    flag = JalvirixKnx.ConvertStringToKNXAddress(s, out address);
                    if (!flag) { return false; }
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to check if ValidKNXAddresses: " + ex.Message);
                return false;
            }
        }

        public static bool IsValidKNXPhysicalAddress(String input, out String errorMessage)
        {
            try
            {
                // Null is rejected with the shared resource message. errorMessage is assigned on
                // every path and is empty only on success.
                if (input == null)
                {
                    errorMessage = Properties.Resources.message_validKNX;
                    return false;
                }

                char separator = '.';

                String[] subs = input.Split(separator);

                if (subs.Length == 1)
                {
                    int address;
                    bool flag = int.TryParse(subs[0], out address);

                    // The plain form must parse as an int from 1 to 65535.
                    if (!flag || address > MAX_USHORT || address <= 0)
                    {
                        errorMessage = Properties.Resources.message_validKNX;
                        return false;
                    }
                }
                else if (subs.Length == 3)
                {
                    // Non-numeric parts make Convert.ToInt32 throw, and the catch below turns that
                    // into an invalid result. Main and middle may be at most 15 and sub at most
                    // 255. "0.0.0" is rejected because its parts sum to zero.
                    int main = Convert.ToInt32(subs[0]);
                    int middle = Convert.ToInt32(subs[1]);
                    int sub = Convert.ToInt32(subs[2]);
                    if (main > 15 || middle > 15 || sub > 255 || (main + middle + sub) == 0)
                    {
                        errorMessage = Properties.Resources.message_validKNX;
                        return false;
                    }
                }
                else
                {
                    errorMessage = Properties.Resources.message_validKNX;
                    return false;
                }
            }

            catch (Exception ex)
            {
                // Parse failures are logged and reported with the same message as range failures.
                JalvirixLog.WriteError("Unable to check if IsValidKNXPhysicalAddress: " + ex.Message);
                errorMessage = Properties.Resources.message_validKNX;
                return false;
            }

            errorMessage = "";
            return true;

        }
                
        public static String ReturnFlag(bool enabled, String v, String nok)
        {
            // Returns v when enabled is true and nok otherwise; neither string is examined.
            if (enabled)
            {
                return v;
            }
            else
            {
                return nok;
            }
        }

        private static int GetTypeFromDPT(DptObject dptValue)
        {
            // Maps the DPT main number to the code stored in the second byte of
            // ConvertKNXFlagsToByte's output. Several main numbers share a code: 4, 5, 6, 17, 18,
            // 20, 21 and 26 all give 7. Main numbers not listed, including 0 for an empty DPT,
            // give -1, which makes the flag conversion return null.
            switch (GetDPTIndexFromDPTValue(dptValue))
            {
                case 1: { return 0; }
                case 2: { return 1; }
                case 3: { return 3; }
                case 4: { return 7; }
                case 5: { return 7; }
                case 6: { return 7; }
                case 7: { return 8; }
                case 8: { return 8; }
                case 9: { return 8; }
                case 10: { return 9; }
                case 11: { return 9; }
                case 12: { return 10; }
                case 13: { return 10; }
                case 14: { return 10; }
                case 15: { return 10; }
                case 16: { return 14; }
                case 17: { return 7; }
                case 18: { return 7; }
                case 19: { return 12; }
                case 20: { return 7; }
                case 21: { return 7; }
                case 23: { return 1; }
                case 26: { return 7; }
                case 27: { return 8; }
                case 29: { return 12; }
                case 232: { return 9; }
            }

            return -1;
        }

        public static XblNode CreateComObjectsNode(List<KnxComObject> enabledKnxObjects)
        {
            // The payload is a 2-byte object count followed by two flag bytes per object, in list
            // order. For three objects it is 8 bytes, with the objects at offsets 2, 4 and 6.
            byte[] payload = new byte[2 + enabledKnxObjects.Count * 2];
            // The count is passed through XBLParser.ReverseBytes before BitConverter.GetBytes, and
            // the first two resulting bytes are copied to the front of the payload.
            byte[] count = BitConverter.GetBytes(XBLParser.ReverseBytes((ushort)enabledKnxObjects.Count));
            Buffer.BlockCopy(count, 0, payload, 0, 2);
            for (int i = 0; i < enabledKnxObjects.Count; i++)
            {
                byte[] singleFlag = new byte[2];
                singleFlag = ConvertKNXFlagsToByte(enabledKnxObjects[i]);
                // If any one object's flags cannot be encoded, because of a negative priority or
                // an unmapped DPT, the whole node is null rather than a partial payload.
                if (singleFlag != null)
                {
                    Buffer.BlockCopy(singleFlag, 0, payload, 2 + (i * 2), 2);
                }
                else
                {
                    return null;
                }
            }

            // The node's length field is the payload length, 2 + 2 × count.
            return new XblNode(11u, (uint)payload.Length, payload, false);
        }

        /// <summary>
        /// Converts the flags of each knxcomobject into byte representation 1
        /// </summary>
        public static byte[] ConvertKNXFlagsToByte(KnxComObject KNXObject)
        {
            byte[] result = new byte[2];

            // A null object or a negative priority gives null.
            if (KNXObject == null || KNXObject.Priority < 0) { return null; }

            // First byte, from high bit to low: U 0x80, T 0x40, Ri 0x20, W 0x10, R 0x08, Enabled
            // 0x04. The two low bits are left for the priority.
            byte flagMasc = 0x80;
            if (KNXObject.U) { result[0] |= flagMasc; }
            flagMasc = 0x40;
            if (KNXObject.T) { result[0] |= flagMasc; }
            flagMasc = 0x20;
            if (KNXObject.Ri) { result[0] |= flagMasc; }
            flagMasc = 0x10;
            if (KNXObject.W) { result[0] |= flagMasc; }
            flagMasc = 0x08;
            if (KNXObject.R) { result[0] |= flagMasc; }
            flagMasc = 0x04;
            if (KNXObject.Enabled) { result[0] |= flagMasc; }

            // The first byte from BitConverter, which is the low byte on little-endian machines,
            // is OR-ed in. Only priorities 0–3 stay within the two free bits; a larger value would
            // also set flag bits. With U, W, R, Enabled and priority 1, the byte is 0x80 | 0x10 |
            // 0x08 | 0x04 | 0x01 = 0x9D.
            result[0] |= BitConverter.GetBytes(KNXObject.Priority)[0];

            // The second byte holds the GetTypeFromDPT code, for example 8 for a 9.x value. An
            // unmapped DPT discards the first byte as well and returns null.
            int KNXType = GetTypeFromDPT(KNXObject.Dpt);
            if (KNXType >= 0)
            {
                result[1] = BitConverter.GetBytes(KNXType)[0];
            }
            else
            {
                result = null;
            }

            return result;
        }

        public static int GetDPTIndexFromDPTValue(DptObject value)
        {
            // Works through the display text and keeps the digits before the first dot. 0x0901
            // becomes "9.001: temperature (ºC)" and then 9.
            String dptString = ConvertDPTValueToString(value);
            // Null, main 0 and sub 0 give empty text and return 0. This check runs before the dot
            // search because Substring with an IndexOf result of -1 would throw.
            if (dptString == "") { return 0; }
            dptString = dptString.Substring(0, dptString.IndexOf("."));
            return Convert.ToInt32(dptString);
        }

        public static String ConvertDPTValueToString(DptObject dptObject)
        {
            if (dptObject == null) { return ""; }

            // Value holds main in its high byte and sub in its low byte. Main 0 has no text.
            int mainHex = dptObject.Value / 256;
            if (mainHex == 0) { return ""; }
            String main = (mainHex).ToString();
            // Shifting main left by 8 bits and subtracting leaves the low byte. For 2305 (0x0901),
            // main is 9, mainInt is 2304 and sub is 1.
            int mainInt = Convert.ToInt32(Convert.ToString(mainHex, 2) + "00000000", 2);
            int subInt = dptObject.Value - mainInt;
            // Sub 255 marks the generic "main.x" entry, so 511 gives "1.x: (1-bit)". Sub 0 has no
            // text.
            if (subInt == 255) { return main + ".x: " + GetDPTDescriptionFromValueString(main + ".x"); }
            if (subInt == 0) { return ""; }
            // Sub is padded to three digits to match the combo labels, giving 9.001 rather than
            // 9.1. If the description lookup returns null, the text ends after ": ".
            String sub = Convert.ToString(subInt).PadLeft(3, '0');
            return main + "." + sub + ": " + GetDPTDescriptionFromValueString(main + "." + sub);
        }

        public static DataGridViewComboBoxCell AddAllDPTItemsToCombo(DataGridViewComboBoxCell cellCombo)
        {
            // Items are appended in ascending DPT order without clearing the cell's list, so
            // calling this on a filled cell repeats entries. The labels use the same "main.sub:
            // description" text that ConvertDPTValueToString produces and ConvertStringToDPTValue
            // parses, so a stored value's text matches one of the items.
            cellCombo.Items.Add("1.x: (1-bit)");
            cellCombo.Items.Add("1.001: switch");
            cellCombo.Items.Add("1.002: boolean");
            cellCombo.Items.Add("1.003: enable");
            cellCombo.Items.Add("1.004: ramp");
            cellCombo.Items.Add("1.005: alarm");
            cellCombo.Items.Add("1.006: binary value");
            cellCombo.Items.Add("1.007: step");
            cellCombo.Items.Add("1.008: up/down");
            cellCombo.Items.Add("1.009: open/close");
            cellCombo.Items.Add("1.010: start/stop");
            cellCombo.Items.Add("1.011: state");
            cellCombo.Items.Add("1.012: invert");
            cellCombo.Items.Add("1.013: dim send style");
            cellCombo.Items.Add("1.014: input source");
            cellCombo.Items.Add("1.015: reset");
            cellCombo.Items.Add("1.018: ocuppancy");
            cellCombo.Items.Add("1.019: window/door");
            cellCombo.Items.Add("1.021: logical function");
            cellCombo.Items.Add("1.022: scene");
            cellCombo.Items.Add("1.100: cooling/heating");

            cellCombo.Items.Add("2.x: (2-bit, 1-bit controlled)");

            cellCombo.Items.Add("3.x: (4-bit, 3-bit controlled)");
                      
            cellCombo.Items.Add("4.x: (8-bit, Character)");
            cellCombo.Items.Add("4.001: character (ASCII)");
            cellCombo.Items.Add("4.002: character (ISO 8859-1)");
                      
            cellCombo.Items.Add("5.x: (8-bit, Unsigned Value)");
            cellCombo.Items.Add("5.001: percentage (0..100%)");
            cellCombo.Items.Add("5.003: angle (degrees)");
            cellCombo.Items.Add("5.004: percentage (0..255%)");
            cellCombo.Items.Add("5.006: tariff (0..255)");
            cellCombo.Items.Add("5.010: counter pulses (0..255)");
                      
            cellCombo.Items.Add("6.x: (8-bit, Signed Value)");
            cellCombo.Items.Add("6.001: percentage (-128..127%)");
            cellCombo.Items.Add("6.010: counter pulses (-128..127)");
                      
            cellCombo.Items.Add("7.x: (2-byte, Unsigned Value)");
            cellCombo.Items.Add("7.001: pulses");
            cellCombo.Items.Add("7.002: time (10 ms)");
            cellCombo.Items.Add("7.005: time (s)");
            cellCombo.Items.Add("7.006: time (min)");
            cellCombo.Items.Add("7.007: time (h)");
            cellCombo.Items.Add("7.011: length (mm)");
            cellCombo.Items.Add("7.012: current (mA)");
            cellCombo.Items.Add("7.013: brightness (lux)");
                      
            cellCombo.Items.Add("8.x: (2-byte, Signed Value)");
            cellCombo.Items.Add("8.001: pulses difference");
            cellCombo.Items.Add("8.002: time lag (ms)");
            cellCombo.Items.Add("8.005: time lag (s)");
            cellCombo.Items.Add("8.006: time lag (min)");
            cellCombo.Items.Add("8.007: time lag (h)");
            cellCombo.Items.Add("8.010: percentage difference (%)");
            cellCombo.Items.Add("8.011: rotation angle (º)");
                      
            cellCombo.Items.Add("9.x: (2-byte, Float Value)");
            cellCombo.Items.Add("9.001: temperature (ºC)");
            cellCombo.Items.Add("9.002: temperature difference (ºK)");
            cellCombo.Items.Add("9.003: kelvin/hour (ºK/h)");
            cellCombo.Items.Add("9.004: lux (Lux)");
            cellCombo.Items.Add("9.005: speed (m/s)");
            cellCombo.Items.Add("9.006: pressure (Pa)");
            cellCombo.Items.Add("9.007: percentage (%)");
            cellCombo.Items.Add("9.008: parts/million (ppm)");
            cellCombo.Items.Add("9.010: time (s)");
            cellCombo.Items.Add("9.011: time (ms)");
            cellCombo.Items.Add("9.020: voltage (mV)");
            cellCombo.Items.Add("9.021: current (mA)");
            cellCombo.Items.Add("9.022: power density (W/m2)");
            cellCombo.Items.Add("9.023: kelvin/percent (K/%)");
            cellCombo.Items.Add("9.024: power (kW)");
            cellCombo.Items.Add("9.025: volumne flow (l/h)");
            cellCombo.Items.Add("9.026: rain amount (l/m2)");
            cellCombo.Items.Add("9.027: temperature (ºF)");
            cellCombo.Items.Add("9.028: wind speed (km/h)");

            // Time, date, 2-bit set and RGB entries are listed only in INCLUDE_23_10_11_232 mode.
            // GetDPTDescriptionFromValueString checks the same setting before returning their
            // descriptions.
            if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                cellCombo.Items.Add("10.x: (Time)");

            if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                cellCombo.Items.Add("11.x: (Date)");
                      
            cellCombo.Items.Add("12.x: (4-byte, Unsigned Value)");
            cellCombo.Items.Add("12.001: counter pulses (unsigned)");
                      
            cellCombo.Items.Add("13.x: (4-byte, Signed Value)");
            cellCombo.Items.Add("13.001: counter pulses (signed)");
            cellCombo.Items.Add("13.002: flow rate (m3/h)");
            cellCombo.Items.Add("13.010: active energy (Wh)");
            cellCombo.Items.Add("13.011: apparent energy (VAh)");
            cellCombo.Items.Add("13.012: reactive energy (VARh)");
            cellCombo.Items.Add("13.013: active energy (kWh)");
            cellCombo.Items.Add("13.014: apparent energy (kVAh)");
            cellCombo.Items.Add("13.015: reactive energy (kvARh)");
            cellCombo.Items.Add("13.100: time lag (s)");
                      
            cellCombo.Items.Add("14.x: (4-byte, Float Value)");
            cellCombo.Items.Add("14.000: acceleration (m/s2)");
            cellCombo.Items.Add("14.001: angular acceleration (rad/s2)");
            cellCombo.Items.Add("14.002: activation energy (J/mol)");
            cellCombo.Items.Add("14.003: radioactive activity (J/mol)");
            cellCombo.Items.Add("14.004: amount of substance (mol)");
            cellCombo.Items.Add("14.005: amplitude");
            cellCombo.Items.Add("14.006: angle (radiant)");
            cellCombo.Items.Add("14.007: angle (degree)");
            cellCombo.Items.Add("14.008: angular momentum (Js)");
            cellCombo.Items.Add("14.009: angular velocity (rad/s)");
            cellCombo.Items.Add("14.010: area (m*m)");
            cellCombo.Items.Add("14.011: capacitance (F)");
            cellCombo.Items.Add("14.012: flux density (C/m2)");
            cellCombo.Items.Add("14.013: charge density (C/m3)");
            cellCombo.Items.Add("14.014: compressibility (m2/N)");
            cellCombo.Items.Add("14.015: conductance (S)");
            cellCombo.Items.Add("14.016: conductivity (S/m)");
            cellCombo.Items.Add("14.017: density (kg/m3)");
            cellCombo.Items.Add("14.018: electric charge (C)");
            cellCombo.Items.Add("14.019: electric current (A)");
            cellCombo.Items.Add("14.020: electric current density (A/m2)");
            cellCombo.Items.Add("14.021: electric dipole moment (Cm)");
            cellCombo.Items.Add("14.022: electric displacement (C/m2)");
            cellCombo.Items.Add("14.023: electric field strength (V/m)");
            cellCombo.Items.Add("14.024: electric flux (C)");
            cellCombo.Items.Add("14.025: electric flux density (C/m2)");
            cellCombo.Items.Add("14.026: electric polarization (C/m2)");
            cellCombo.Items.Add("14.027: electric potential (V)");
            cellCombo.Items.Add("14.028: electric potential difference (V)");
            cellCombo.Items.Add("14.029: electromagnetic moment (Am2)");
            cellCombo.Items.Add("14.030: electromotive force (V)");
            cellCombo.Items.Add("14.031: energy (J)");
            cellCombo.Items.Add("14.032: force (N)");
            cellCombo.Items.Add("14.033: frequency (Hz)");
            cellCombo.Items.Add("14.034: angular frequency (rad/s)");
            cellCombo.Items.Add("14.035: heat capacity (J/K)");
            cellCombo.Items.Add("14.036: heat flow rate (W)");
            cellCombo.Items.Add("14.037: heat quantity");
            cellCombo.Items.Add("14.038: impedance");
            cellCombo.Items.Add("14.039: length (m)");
            cellCombo.Items.Add("14.040: light quantity (J)");
            cellCombo.Items.Add("14.041: luminance (cd/m2)");
            cellCombo.Items.Add("14.042: luminous flux (lm)");
            cellCombo.Items.Add("14.043: luminous intesity (cd)");
            cellCombo.Items.Add("14.044: magnetic field strength (A/m)");
            cellCombo.Items.Add("14.045: magnetic flux (Wb)");
            cellCombo.Items.Add("14.046: magnetic flux density (T)");
            cellCombo.Items.Add("14.047: magnetic moment (Am2)");
            cellCombo.Items.Add("14.048: magnetic polarization (T)");
            cellCombo.Items.Add("14.049: magnetization (A/m)");
            cellCombo.Items.Add("14.050: magnetomotive force (A)");
            cellCombo.Items.Add("14.051: mass (kg)");
            cellCombo.Items.Add("14.052: mass flux (kg/s)");
            cellCombo.Items.Add("14.053: momentum (N/s)");
            cellCombo.Items.Add("14.054: phase angle (rad)");
            cellCombo.Items.Add("14.055: phase angle (º)");
            cellCombo.Items.Add("14.056: power (W)");
            cellCombo.Items.Add("14.057: power factor (cos)");
            cellCombo.Items.Add("14.058: pressure (Pa)");
            cellCombo.Items.Add("14.059: reactance (ohms)");
            cellCombo.Items.Add("14.060: resistance (ohms)");
            cellCombo.Items.Add("14.061: resistivity (ohms·m)");
            cellCombo.Items.Add("14.062: self inductance (H)");
            cellCombo.Items.Add("14.063: solid angle (H)");
            cellCombo.Items.Add("14.064: sound intensity (W/m2)");
            cellCombo.Items.Add("14.065: speed (m/s)");
            cellCombo.Items.Add("14.066: stress (Pa)");
            cellCombo.Items.Add("14.067: surface tension (N/m)");
            cellCombo.Items.Add("14.068: temperature (ºC)");
            cellCombo.Items.Add("14.069: temperature absolute (ºC)");
            cellCombo.Items.Add("14.070: temperature difference (ºK)");
            cellCombo.Items.Add("14.071: thermal capacity (J/K)");
            cellCombo.Items.Add("14.072: thermal conductivity (W/mK)");
            cellCombo.Items.Add("14.073: thermoelectric power (V/K)");
            cellCombo.Items.Add("14.074: time (s)");
            cellCombo.Items.Add("14.075: torque (Nm)");
            cellCombo.Items.Add("14.076: volume (m3)");
            cellCombo.Items.Add("14.077: volume flux (m3/s)");
            cellCombo.Items.Add("14.078: weight (N)");
            cellCombo.Items.Add("14.079: work (J)");

            // Main type 20 offers only its generic entry and the two HVAC entries, matching the
            // 20.x cases in the description lookup.
            cellCombo.Items.Add("20.x: (1-byte)");
            cellCombo.Items.Add("20.102: HVAC mode");
            cellCombo.Items.Add("20.105: HVAC ContrMode");

            if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                cellCombo.Items.Add("23.x: (2-bit Set)");
            if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                cellCombo.Items.Add("232.x: (3-Byte color RGB)");
            return cellCombo;
        }
        #region extra functions
        /// <summary>
        /// Name of a signal taken from a row of the ESF or ETS project import grid: the chosen
        /// names among the main group (column 1), middle group (column 2), group address (column
        /// 4) and object (column 6) names, in that order, joined with separator. Empty names are
        /// left out.
        /// </summary>
        internal static string GetImportedSignalName(DataGridViewRow row, bool useGPName, bool useGSName, bool useGAName, bool useObjectName, string separator)
        {
            List<string> names = new List<string>();
            if (useGPName) { names.Add(Convert.ToString(row.Cells[1].Value)); }
            if (useGSName) { names.Add(Convert.ToString(row.Cells[2].Value)); }
            if (useGAName) { names.Add(Convert.ToString(row.Cells[4].Value)); }
            if (useObjectName) { names.Add(Convert.ToString(row.Cells[6].Value)); }
            // Names that are empty or whitespace-only once trimmed are left out, but the names
            // that are kept are not trimmed. A null cell value becomes empty text through
            // Convert.ToString. With "Floor1", "" and "Light" and separator "_", the result is
            // "Floor1_Light".
            return String.Join(separator, names.Where(x => x.Trim() != ""));
        }

        /// <summary>
        /// A flag cell of an import row shows the flag letter when set and a blank otherwise.
        /// </summary>
        internal static bool IsImportedFlagSet(DataGridViewRow row, int column, string flag)
        {
            // The column-count check stops short rows from throwing. The comparison is exact and
            // case-sensitive after trimming, so "r" does not match "R".
            return row.Cells.Count > column && Convert.ToString(row.Cells[column].Value).Trim() == flag;
        }

        /// <summary>
        /// The four priority labels in priority order, so a label's position is its priority.
        /// </summary>
        internal static object[] GetPriorityStrings()
        {
            // Each label's leading digit equals its index in this array, 0 to 3.
            return new object[] { SYSTEM_PRIORITY_STRING, NORMAL_PRIORITY_STRING, URGENT_PRIORITY_STRING, LOW_PRIORITY_STRING };
        }

        internal static string getDefaulDPTFromObjectSize(string objectSize)
        {
            // Matches the size text exactly and returns a bare "main.x" code without a
            // description. Unknown sizes give null. "3 Bytes" gives "232.x" whatever
            // dptSpecificSelection is set to, so IsEnabledDPT may still refuse it.
            switch (objectSize)
            {
                case "1 Bit":
                    {
                        return "1.x";
                    }
                case "2 Bit":
                    {
                        return "2.x";
                    }
                case "4 Bit":
                    {
                        return "3.x";
                    }
                case "1 Byte":
                    {
                        return "5.x";
                    }
                case "2 Bytes":
                    {
                        return "7.x";
                    }
                case "4 Bytes":
                    {
                        return "12.x";
                    }
                case "3 Bytes":
                    {
                        return "232.x";
                    }
            }
            return null;
        }

        internal static bool IsEnabledDPT(string dptValue)
        {
            // Only the ONLY13 setting disables anything: codes starting with "23.", "10.", "11."
            // or "232." are refused. The dot in each prefix stops a main type such as 230 from
            // matching "23.". Every other setting allows all codes. A null code throws in ONLY13
            // mode.
            if (dptSpecificSelection == DPTSpecificSelection.ONLY13)
            {
                if (dptValue.StartsWith("23.") || dptValue.StartsWith("10.") ||
                    dptValue.StartsWith("11.") || dptValue.StartsWith("232."))
                {
                    return false;
                }
            }
            return true;
        }

        public static DataGridViewComboBoxCell AddSpecificDPTItemsToCombo(DataGridViewComboBoxCell cellCombo, String EIStype)
        {
            // Adds only the DPTs that fit the EIS size label and selects a default; labels must
            // match exactly. The 1-, 2- and 4-byte labels offer their unsigned, signed and float
            // families, with the unsigned generic entry selected. Unknown labels leave the cell
            // unchanged. As with AddAllDPTItemsToCombo, existing items are not cleared.
            switch (EIStype)
            {
                case "EIS 1 'Switching' (1 Bit)":
                    {
                        cellCombo.Items.Add("1.x: (1-bit)");
                        cellCombo.Items.Add("1.001: switch");
                        cellCombo.Items.Add("1.002: boolean");
                        cellCombo.Items.Add("1.003: enable");
                        cellCombo.Items.Add("1.004: ramp");
                        cellCombo.Items.Add("1.005: alarm");
                        cellCombo.Items.Add("1.006: binary value");
                        cellCombo.Items.Add("1.007: step");
                        cellCombo.Items.Add("1.008: up/down");
                        cellCombo.Items.Add("1.009: open/close");
                        cellCombo.Items.Add("1.010: start/stop");
                        cellCombo.Items.Add("1.011: state");
                        cellCombo.Items.Add("1.012: invert");
                        cellCombo.Items.Add("1.013: dim send style");
                        cellCombo.Items.Add("1.014: input source");
                        cellCombo.Items.Add("1.015: reset");
                        cellCombo.Items.Add("1.018: ocuppancy");
                        cellCombo.Items.Add("1.019: window/door");
                        cellCombo.Items.Add("1.021: logical function");
                        cellCombo.Items.Add("1.022: scene");
                        cellCombo.Items.Add("1.100: cooling/heating");
                        cellCombo.Value = "1.x: (1-bit)";
                        break;
                    }
                case "EIS 8 'Scaling - control' (2 Bit)":
                    {
                        // Outside INCLUDE_23_10_11_232 mode, the 2-bit case adds nothing and
                        // leaves Value as it was.
                        if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                        {
                            cellCombo.Items.Add("23.x: (2-bit Set)");
                            cellCombo.Value = "23.x: (2-bit Set)";
                        }
                        break;
                    }
                case "EIS 2 'Dimming - control' (4 Bit)":
                    {
                        cellCombo.Items.Add("3.x: (4-bit, 3-bit controlled)");
                        cellCombo.Value = "3.x: (4-bit, 3-bit controlled)";
                        break;
                    }
                case "Uncertain (1 Byte)":
                    {
                        cellCombo.Items.Add("5.x: (8-bit, Unsigned Value)");
                        cellCombo.Items.Add("5.001: percentage (0..100%)");
                        cellCombo.Items.Add("5.003: angle (degrees)");
                        cellCombo.Items.Add("5.004: percentage (0..255%)");
                        cellCombo.Items.Add("5.006: tariff (0..255)");
                        cellCombo.Items.Add("5.010: counter pulses (0..255)");
                        cellCombo.Items.Add("6.x: (8-bit, Signed Value)");
                        cellCombo.Items.Add("6.001: percentage (-128..127%)");
                        cellCombo.Items.Add("6.010: counter pulses (-128..127)");
                        cellCombo.Value = "5.x: (8-bit, Unsigned Value)";
                        break;
                    }
                case "Uncertain (2 Byte)":
                    {
                        cellCombo.Items.Add("7.x: (2-byte, Unsigned Value)");
                        cellCombo.Items.Add("7.001: pulses");
                        cellCombo.Items.Add("7.002: time (10 ms)");
                        cellCombo.Items.Add("7.005: time (s)");
                        cellCombo.Items.Add("7.006: time (min)");
                        cellCombo.Items.Add("7.007: time (h)");
                        cellCombo.Items.Add("7.011: length (mm)");
                        cellCombo.Items.Add("7.012: current (mA)");
                        cellCombo.Items.Add("7.013: brightness (lux)");
                        cellCombo.Items.Add("8.x: (2-byte, Signed Value)");
                        cellCombo.Items.Add("8.001: pulses difference");
                        cellCombo.Items.Add("8.002: time lag (ms)");
                        cellCombo.Items.Add("8.005: time lag (s)");
                        cellCombo.Items.Add("8.006: time lag (min)");
                        cellCombo.Items.Add("8.007: time lag (h)");
                        cellCombo.Items.Add("8.010: percentage difference (%)");
                        cellCombo.Items.Add("8.011: rotation angle (º)");
                        cellCombo.Items.Add("9.x: (2-byte, Float Value)");
                        cellCombo.Items.Add("9.001: temperature (ºC)");
                        cellCombo.Items.Add("9.002: temperature difference (ºK)");
                        cellCombo.Items.Add("9.003: kelvin/hour (ºK/h)");
                        cellCombo.Items.Add("9.004: lux (Lux)");
                        cellCombo.Items.Add("9.005: speed (m/s)");
                        cellCombo.Items.Add("9.006: pressure (Pa)");
                        cellCombo.Items.Add("9.007: percentage (%)");
                        cellCombo.Items.Add("9.008: parts/million (ppm)");
                        cellCombo.Items.Add("9.010: time (s)");
                        cellCombo.Items.Add("9.011: time (ms)");
                        cellCombo.Items.Add("9.020: voltage (mV)");
                        cellCombo.Items.Add("9.021: current (mA)");
                        cellCombo.Items.Add("9.022: power density (W/m2)");
                        cellCombo.Items.Add("9.023: kelvin/percent (K/%)");
                        cellCombo.Items.Add("9.024: power (kW)");
                        cellCombo.Items.Add("9.025: volumne flow (l/h)");
                        cellCombo.Items.Add("9.026: rain amount (l/m2)");
                        cellCombo.Items.Add("9.027: temperature (ºF)");
                        cellCombo.Items.Add("9.028: wind speed (km/h)");
                        cellCombo.Value = "7.x: (2-byte, Unsigned Value)";
                        break;
                    }
                case "Uncertain (4 Byte)":
                    {
                        cellCombo.Items.Add("12.x: (4-byte, Unsigned Value)");
                        cellCombo.Items.Add("12.001: counter pulses (unsigned)");
                        cellCombo.Items.Add("13.x: (4-byte, Signed Value)");
                        cellCombo.Items.Add("13.001: counter pulses (signed)");
                        cellCombo.Items.Add("13.002: flow rate (m3/h)");
                        cellCombo.Items.Add("13.010: active energy (Wh)");
                        cellCombo.Items.Add("13.011: apparent energy (VAh)");
                        cellCombo.Items.Add("13.012: reactive energy (VARh)");
                        cellCombo.Items.Add("13.013: active energy (kWh)");
                        cellCombo.Items.Add("13.014: apparent energy (kVAh)");
                        cellCombo.Items.Add("13.015: reactive energy (kvARh)");
                        cellCombo.Items.Add("13.100: time lag (s)");
                        cellCombo.Items.Add("14.x: (4-byte, Float Value)");
                        cellCombo.Items.Add("14.000: acceleration (m/s2)");
                        cellCombo.Items.Add("14.001: angular acceleration (rad/s2)");
                        cellCombo.Items.Add("14.002: activation energy (J/mol)");
                        cellCombo.Items.Add("14.003: radioactive activity (J/mol)");
                        cellCombo.Items.Add("14.004: amount of substance (mol)");
                        cellCombo.Items.Add("14.005: amplitude");
                        cellCombo.Items.Add("14.006: angle (radiant)");
                        cellCombo.Items.Add("14.007: angle (degree)");
                        cellCombo.Items.Add("14.008: angular momentum (Js)");
                        cellCombo.Items.Add("14.009: angular velocity (rad/s)");
                        cellCombo.Items.Add("14.010: area (m*m)");
                        cellCombo.Items.Add("14.011: capacitance (F)");
                        cellCombo.Items.Add("14.012: flux density (C/m2)");
                        cellCombo.Items.Add("14.013: charge density (C/m3)");
                        cellCombo.Items.Add("14.014: compressibility (m2/N)");
                        cellCombo.Items.Add("14.015: conductance (S)");
                        cellCombo.Items.Add("14.016: conductivity (S/m)");
                        cellCombo.Items.Add("14.017: density (kg/m3)");
                        cellCombo.Items.Add("14.018: electric charge (C)");
                        cellCombo.Items.Add("14.019: electric current (A)");
                        cellCombo.Items.Add("14.020: electric current density (A/m2)");
                        cellCombo.Items.Add("14.021: electric dipole moment (Cm)");
                        cellCombo.Items.Add("14.022: electric displacement (C/m2)");
                        cellCombo.Items.Add("14.023: electric field strength (V/m)");
                        cellCombo.Items.Add("14.024: electric flux (C)");
                        cellCombo.Items.Add("14.025: electric flux density (C/m2)");
                        cellCombo.Items.Add("14.026: electric polarization (C/m2)");
                        cellCombo.Items.Add("14.027: electric potential (V)");
                        cellCombo.Items.Add("14.028: electric potential difference (V)");
                        cellCombo.Items.Add("14.029: electromagnetic moment (Am2)");
                        cellCombo.Items.Add("14.030: electromotive force (V)");
                        cellCombo.Items.Add("14.031: energy (J)");
                        cellCombo.Items.Add("14.032: force (N)");
                        cellCombo.Items.Add("14.033: frequency (Hz)");
                        cellCombo.Items.Add("14.034: angular frequency (rad/s)");
                        cellCombo.Items.Add("14.035: heat capacity (J/K)");
                        cellCombo.Items.Add("14.036: heat flow rate (W)");
                        cellCombo.Items.Add("14.037: heat quantity");
                        cellCombo.Items.Add("14.038: impedance");
                        cellCombo.Items.Add("14.039: length (m)");
                        cellCombo.Items.Add("14.040: light quantity (J)");
                        cellCombo.Items.Add("14.041: luminance (cd/m2)");
                        cellCombo.Items.Add("14.042: luminous flux (lm)");
                        cellCombo.Items.Add("14.043: luminous intesity (cd)");
                        cellCombo.Items.Add("14.044: magnetic field strength (A/m)");
                        cellCombo.Items.Add("14.045: magnetic flux (Wb)");
                        cellCombo.Items.Add("14.046: magnetic flux density (T)");
                        cellCombo.Items.Add("14.047: magnetic moment (Am2)");
                        cellCombo.Items.Add("14.048: magnetic polarization (T)");
                        cellCombo.Items.Add("14.049: magnetization (A/m)");
                        cellCombo.Items.Add("14.050: magnetomotive force (A)");
                        cellCombo.Items.Add("14.051: mass (kg)");
                        cellCombo.Items.Add("14.052: mass flux (kg/s)");
                        cellCombo.Items.Add("14.053: momentum (N/s)");
                        cellCombo.Items.Add("14.054: phase angle (rad)");
                        cellCombo.Items.Add("14.055: phase angle (º)");
                        cellCombo.Items.Add("14.056: power (W)");
                        cellCombo.Items.Add("14.057: power factor (cos)");
                        cellCombo.Items.Add("14.058: pressure (Pa)");
                        cellCombo.Items.Add("14.059: reactance (ohms)");
                        cellCombo.Items.Add("14.060: resistance (ohms)");
                        cellCombo.Items.Add("14.061: resistivity (ohms·m)");
                        cellCombo.Items.Add("14.062: self inductance (H)");
                        cellCombo.Items.Add("14.063: solid angle (H)");
                        cellCombo.Items.Add("14.064: sound intensity (W/m2)");
                        cellCombo.Items.Add("14.065: speed (m/s)");
                        cellCombo.Items.Add("14.066: stress (Pa)");
                        cellCombo.Items.Add("14.067: surface tension (N/m)");
                        cellCombo.Items.Add("14.068: temperature (ºC)");
                        cellCombo.Items.Add("14.069: temperature absolute (ºC)");
                        cellCombo.Items.Add("14.070: temperature difference (ºK)");
                        cellCombo.Items.Add("14.071: thermal capacity (J/K)");
                        cellCombo.Items.Add("14.072: thermal conductivity (W/mK)");
                        cellCombo.Items.Add("14.073: thermoelectric power (V/K)");
                        cellCombo.Items.Add("14.074: time (s)");
                        cellCombo.Items.Add("14.075: torque (Nm)");
                        cellCombo.Items.Add("14.076: volume (m3)");
                        cellCombo.Items.Add("14.077: volume flux (m3/s)");
                        cellCombo.Items.Add("14.078: weight (N)");
                        cellCombo.Items.Add("14.079: work (J)");
                        cellCombo.Value = "12.x: (4-byte, Unsigned Value)";
                        break;
                    }
                case "Uncertain (3 Byte)":
                    {
                        // The 3-byte case offers RGB, time and date only in INCLUDE_23_10_11_232
                        // mode, and it selects 10.x rather than the RGB entry. In any other mode
                        // nothing is added.
                        if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                        {
                            cellCombo.Items.Add("232.x: (3-Byte color RGB)");
                            cellCombo.Items.Add("10.x: (Time)");
                            cellCombo.Items.Add("11.x: (Date)");
                            cellCombo.Value = "10.x: (Time)";
                        }
                        break;
                    }
            }
            return cellCombo;
        }
        #endregion

        #region Deserialize methods

        internal static String GetFlagsStringFromObject(KnxComObject knxComObject)
        {
            // Five characters in the order U, T, Ri, W, R, with '1' for a set flag. Enabled and
            // priority are not included. U and W set gives "10010".
            char[] flags = { '0', '0', '0', '0', '0' };
            if (knxComObject.U) { flags[0] = '1'; }
            if (knxComObject.T) { flags[1] = '1'; }
            if (knxComObject.Ri) { flags[2] = '1'; }
            if (knxComObject.W) { flags[3] = '1'; }
            if (knxComObject.R) { flags[4] = '1'; }
            return new string(flags);
        }

        internal static void GetFlagsFromString(string flagsString, out bool u, out bool t, out bool ri, out bool w, out bool r)
        {
            // Reads the same five positions back. Any character other than '1' means false, and
            // text shorter than five characters throws IndexOutOfRangeException.
            char[] flags = flagsString.ToCharArray();
            u = flags[0] == '1' ? true : false;
            t = flags[1] == '1' ? true : false;
            ri = flags[2] == '1' ? true : false;
            w = flags[3] == '1' ? true : false;
            r = flags[4] == '1' ? true : false;
        }
        internal static String GetListeningGAString(List<GroupAddress> listeningAddresses)
        {
            // Joins each AddressString with a trailing comma and then removes the last comma. An
            // empty list gives "". The result can be split again by ExtractGroupAddress with its
            // default separator.
            String result = "";
            foreach (GroupAddress gAddr in listeningAddresses)
            {
                result += gAddr.AddressString + ",";
            }

            if (result != "")
            {
                result = result.Remove(result.Length - 1);
            }

            return result;
        }

        public static string GetDPTDescriptionFromValueString(string v)
        {
            // Keys are exact "main.sub" or "main.x" texts without a description; unknown keys give
            // null. Types 10, 11, 23 and 232 have only generic "x" entries. These return a
            // description only in INCLUDE_23_10_11_232 mode; otherwise they break out and return
            // null.
            switch (v)
            {
                case "1.x": { return "(1-bit)"; }
                case "1.001": { return "switch"; }
                case "1.002": { return "boolean"; }
                case "1.003": { return "enable"; }
                case "1.004": { return "ramp"; }
                case "1.005": { return "alarm"; }
                case "1.006": { return "binary value"; }
                case "1.007": { return "step"; }
                case "1.008": { return "up/down"; }
                case "1.009": { return "open/close"; }
                case "1.010": { return "start/stop"; }
                case "1.011": { return "state"; }
                case "1.012": { return "invert"; }
                case "1.013": { return "dim send style"; }
                case "1.014": { return "input source"; }
                case "1.015": { return "reset"; }
                case "1.018": { return "ocuppancy"; }
                case "1.019": { return "window/door"; }
                case "1.021": { return "logical function"; }
                case "1.022": { return "scene"; }
                case "1.100": { return "cooling/heating"; }

                case "2.x": { return "(2-bit, 1-bit controlled)"; }
                case "3.x": { return "(4-bit, 3-bit controlled)"; }

                case "4.x": { return "(8-bit, Character)"; }
                case "4.001": { return "character (ASCII)"; }
                case "4.002": { return "character (ISO 8859-1)"; }

                case "5.x": { return "(8-bit, Unsigned Value)"; }
                case "5.001": { return "percentage (0..100%)"; }
                case "5.003": { return "angle (degrees)"; }
                case "5.004": { return "percentage (0..255%)"; }
                case "5.006": { return "tariff (0..255)"; }
                case "5.010": { return "counter pulses (0..255)"; }

                case "6.x": { return "(8-bit, Signed Value)"; }
                case "6.001": { return "percentage (-128..127%)"; }
                case "6.010": { return "counter pulses (-128..127)"; }

                case "7.x": { return "(2-byte, Unsigned Value)"; }
                case "7.001": { return "pulses"; }
                case "7.002": { return "time (10 ms)"; }
                case "7.005": { return "time (s)"; }
                case "7.006": { return "time (min)"; }
                case "7.007": { return "time (h)"; }
                case "7.011": { return "length (mm)"; }
                case "7.012": { return "current (mA)"; }
                case "7.013": { return "brightness (lux)"; }

                case "8.x": { return "(2-byte, Signed Value)"; }
                case "8.001": { return "pulses difference"; }
                case "8.002": { return "time lag (ms)"; }
                case "8.005": { return "time lag (s)"; }
                case "8.006": { return "time lag (min)"; }
                case "8.007": { return "time lag (h)"; }
                case "8.010": { return "percentage difference (%)"; }
                case "8.011": { return "rotation angle (º)"; }

                case "9.x": { return "(2-byte, Float Value)"; }
                case "9.001": { return "temperature (ºC)"; }
                case "9.002": { return "temperature difference (ºK)"; }
                case "9.003": { return "kelvin/hour (ºK/h)"; }
                case "9.004": { return "lux (Lux)"; }
                case "9.005": { return "speed (m/s)"; }
                case "9.006": { return "pressure (Pa)"; }
                case "9.007": { return "percentage (%)"; }
                case "9.008": { return "parts/million (ppm)"; }
                case "9.010": { return "time (s)"; }
                case "9.011": { return "time (ms)"; }
                case "9.020": { return "voltage (mV)"; }
                case "9.021": { return "current (mA)"; }
                case "9.022": { return "power density (W/m2)"; }
                case "9.023": { return "kelvin/percent (K/%)"; }
                case "9.024": { return "power (kW)"; }
                case "9.025": { return "volumne flow (l/h)"; }
                case "9.026": { return "rain amount (l/m2)"; }
                case "9.027": { return "temperature (ºF)"; }
                case "9.028": { return "wind speed (km/h)"; }

                case "10.x":
                    {
                        if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                            return "(Time)";
                        break;
                    }
              
                case "11.x":
                    {
                        if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                            return "(Date)";
                        break;
                    }
              

                case "12.x": { return "(4-byte, Unsigned Value)"; }
                case "12.001": { return "counter pulses (unsigned)"; }

                case "13.x": { return "(4-byte, Signed Value)"; }
                case "13.001": { return "counter pulses (signed)"; }
                case "13.002": { return "flow rate (m3/h)"; }
                case "13.010": { return "active energy (Wh)"; }
                case "13.011": { return "apparent energy (VAh)"; }
                case "13.012": { return "reactive energy (VARh)"; }
                case "13.013": { return "active energy (kWh)"; }
                case "13.014": { return "apparent energy (kVAh)"; }
                case "13.015": { return "reactive energy (kvARh)"; }
                case "13.100": { return "time lag (s)"; }
                case "14.x": { return "(4-byte, Float Value)"; }

                case "14.000": { return "acceleration (m/s2)"; }
                case "14.001": { return "angular acceleration (rad/s2)"; }
                case "14.002": { return "activation energy (J/mol)"; }
                case "14.003": { return "radioactive activity (J/mol)"; }
                case "14.004": { return "amount of substance (mol)"; }
                case "14.005": { return "amplitude"; }
                case "14.006": { return "angle (radiant)"; }
                case "14.007": { return "angle (degree)"; }
                case "14.008": { return "angular momentum (Js)"; }
                case "14.009": { return "angular velocity (rad/s)"; }
                case "14.010": { return "area (m*m)"; }
                case "14.011": { return "capacitance (F)"; }
                case "14.012": { return "flux density (C/m2)"; }
                case "14.013": { return "charge density (C/m3)"; }
                case "14.014": { return "compressibility (m2/N)"; }
                case "14.015": { return "conductance (S)"; }
                case "14.016": { return "conductivity (S/m)"; }
                case "14.017": { return "density (kg/m3)"; }
                case "14.018": { return "electric charge (C)"; }
                case "14.019": { return "electric current (A)"; }
                case "14.020": { return "electric current density (A/m2)"; }
                case "14.021": { return "electric dipole moment (Cm)"; }
                case "14.022": { return "electric displacement (C/m2)"; }
                case "14.023": { return "electric field strength (V/m)"; }
                case "14.024": { return "electric flux (C)"; }
                case "14.025": { return "electric flux density (C/m2)"; }
                case "14.026": { return "electric polarization (C/m2)"; }
                case "14.027": { return "electric potential (V)"; }
                case "14.028": { return "electric potential difference (V)"; }
                case "14.029": { return "electromagnetic moment (Am2)"; }
                case "14.030": { return "electromotive force (V)"; }
                case "14.031": { return "energy (J)"; }
                case "14.032": { return "force (N)"; }
                case "14.033": { return "frequency (Hz)"; }
                case "14.034": { return "angular frequency (rad/s)"; }
                case "14.035": { return "heat capacity (J/K)"; }
                case "14.036": { return "heat flow rate (W)"; }
                case "14.037": { return "heat quantity"; }
                case "14.038": { return "impedance"; }
                case "14.039": { return "length (m)"; }
                case "14.040": { return "light quantity (J)"; }
                case "14.041": { return "luminance (cd/m2)"; }
                case "14.042": { return "luminous flux (lm)"; }
                case "14.043": { return "luminous intesity (cd)"; }
                case "14.044": { return "magnetic field strength (A/m)"; }
                case "14.045": { return "magnetic flux (Wb)"; }
                case "14.046": { return "magnetic flux density (T)"; }
                case "14.047": { return "magnetic moment (Am2)"; }
                case "14.048": { return "magnetic polarization (T)"; }
                case "14.049": { return "magnetization (A/m)"; }
                case "14.050": { return "magnetomotive force (A)"; }
                case "14.051": { return "mass (kg)"; }
                case "14.052": { return "mass flux (kg/s)"; }
                case "14.053": { return "momentum (N/s)"; }
                case "14.054": { return "phase angle (rad)"; }
                case "14.055": { return "phase angle (º)"; }
                case "14.056": { return "power (W)"; }
                case "14.057": { return "power factor (cos)"; }
                case "14.058": { return "pressure (Pa)"; }
                case "14.059": { return "reactance (ohms)"; }
                case "14.060": { return "resistance (ohms)"; }
                case "14.061": { return "resistivity (ohms·m)"; }
                case "14.062": { return "self inductance (H)"; }
                case "14.063": { return "solid angle (H)"; }
                case "14.064": { return "sound intensity (W/m2)"; }
                case "14.065": { return "speed (m/s)"; }
                case "14.066": { return "stress (Pa)"; }
                case "14.067": { return "surface tension (N/m)"; }
                case "14.068": { return "temperature (ºC)"; }
                case "14.069": { return "temperature absolute (ºC)"; }
                case "14.070": { return "temperature difference (ºK)"; }
                case "14.071": { return "thermal capacity (J/K)"; }
                case "14.072": { return "thermal conductivity (W/mK)"; }
                case "14.073": { return "thermoelectric power (V/K)"; }
                case "14.074": { return "time (s)"; }
                case "14.075": { return "torque (Nm)"; }
                case "14.076": { return "volume (m3)"; }
                case "14.077": { return "volume flux (m3/s)"; }
                case "14.078": { return "weight (N)"; }
                case "14.079": { return "work (J)"; }

                case "20.x": { return "(1-byte)"; }
                case "20.102": { return "HVAC mode"; }
                case "20.105": { return "HVAC ContrMode"; }

                case "23.x":
                    {
                        if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                            return "(2-bit Set)";
                        break;
                    }
                
                case "232.x":
                    {
                        if (dptSpecificSelection == DPTSpecificSelection.INCLUDE_23_10_11_232)
                            return "(3-Byte color RGB)";
                        break;
                    }
                
            }
            // A null result makes ConvertDPTValueToString end its text at ": ", and makes
            // GetDPTDescriptionFromValue return null.
            return null;
        }

        public static string GetDefaultDPTDesciption(string v)
        {
            // Uses the text before the first dot as the main number: "9.001: temperature (ºC)"
            // becomes "9.x" and gives "(2-byte, Float Value)". Text without a dot is used whole,
            // so "9" also gives "9.x". Null throws.
            return GetDPTDescriptionFromValueString(v.Split('.')[0] + ".x");
        }

        public static String GetDPTDescriptionFromValue(int dptValue)
        {
            // A value with main or sub 0 yields "", which has no case in the lookup and so returns
            // null.
            String dptString = GetDPTValueStringFromValue(dptValue);
            return GetDPTDescriptionFromValueString(dptString);
        }

        public static string GetDPTValueStringFromValue(int dptValue)
        {
            // Uses the same byte split as ConvertDPTValueToString but adds no description. 3338
            // (0x0D0A) gives main 13 and sub 10, so "13.010". Sub 255 gives "13.x".
            int mainHex = dptValue / 256;
            if (mainHex == 0) { return ""; }
            String main = (mainHex).ToString();
            int mainInt = Convert.ToInt32(Convert.ToString(mainHex, 2) + "00000000", 2);
            int subInt = dptValue - mainInt;
            if (subInt == 255) { return main + ".x"; }
            if (subInt == 0) { return ""; }
            String sub = Convert.ToString(subInt).PadLeft(3, '0');
            return main + "." + sub;
        }

        public static DptObject ConvertStringToDPTValue(string v)
        {
            // Invalid text returns a new DptObject whose Value is not set here.
            DptObject result = new DptObject();
            if (!IsValidDPT(v)) { return result; }
            v = v.TrimStart(' ');
            // Only the part before the first colon is used, so "13.010: active energy (Wh)" and
            // "13.010" parse the same way.
            String[] mainSub = v.Split(':')[0].Split('.');
            if (mainSub[1] == "x")
            {
                // Generic entries store 255 in the low byte: "1.x" gives 256 + 255 = 511.
                UInt16 dptValue = (ushort)(Convert.ToInt32(Convert.ToString(Convert.ToInt32(mainSub[0]), 2) + "00000000", 2) + 255);
                result.Value = dptValue;
                return result;
            }
            else
            {
                // Specific entries store sub directly: "13.010" gives 13 × 256 + 10 = 3338, which
                // ConvertDPTValueToString turns back into the label. Sub is added without masking,
                // so a sub above 255 carries into the main byte: "1.300" gives 556, which reads
                // back as "2.044".
                UInt16 dptValue = (ushort)(Convert.ToInt32(Convert.ToString(Convert.ToInt32(mainSub[0]), 2) + "00000000", 2) + Convert.ToInt32(mainSub[1]));
                result.Value = dptValue;
                return result;
            }
        }

        public static bool IsValidDPT(string v)
        {
            try
            {
                if (v == null) { return false; }
                uint uintOut;
                // Checks only the text before the first colon, after trimming leading spaces. Main
                // must be a non-zero unsigned number, and sub must be a non-zero unsigned number
                // or "x". Text with no dot throws on splittedString[1], and the catch logs that
                // and reports the text as invalid.
                String[] splittedString = v.Split(':')[0].TrimStart(' ').Split('.');
                if (!uint.TryParse(splittedString[0], out uintOut) || uintOut == 0) { return false; }
                if ((!uint.TryParse(splittedString[1], out uintOut)) && (splittedString[1] != "x")) { return false; }
                // uintOut still holds 0 after the failed parse of "x", so the "x" test is repeated
                // here to let generic codes through.
                if ((uintOut == 0) && (splittedString[1] != "x")) { return false; }
                
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to check if IsValidDPT: " + ex.Message);
                return false;
            }
        }
        public static string GetDPTDefaultFromEIS(V4EisValue eisValue)
        {
            // Returns full combo labels, so the result matches an item added by
            // AddAllDPTItemsToCombo. The 4-byte time, date, count and access values all share
            // 12.x. Scaling picks the specific 5.001 entry. STRING_14BYTE and any unlisted value
            // fall back to 1.x.
            switch (eisValue)
            {
                case V4EisValue.SWITCH_1BIT:
                    {
                        return "1.x: (1-bit)";
                    }
                case V4EisValue.DIMMING_4BIT:
                    {
                        return "3.x: (4-bit, 3-bit controlled)";
                    }
                case V4EisValue.TIME_4BYTE:
                    {
                        return "12.x: (4-byte, Unsigned Value)";
                    }
                case V4EisValue.DATE_4BYTE:
                    {
                        return "12.x: (4-byte, Unsigned Value)";
                    }
                case V4EisValue.FLOAT_2BYTE:
                    {
                        return "9.x: (2-byte, Float Value)";
                    }
                case V4EisValue.SCALING_8BIT:
                    {
                        return "5.001: percentage (0..100%)";
                    }
                case V4EisValue.DRIVE_1BIT:
                    {
                        return "1.x: (1-bit)";
                    }
                case V4EisValue.PRIOR_2BIT:
                    {
                        return "2.x: (2-bit, 1-bit controlled)";
                    }
                case V4EisValue.FLOATIEEE_4BYTE:
                    {
                        return "14.x: (4-byte, Float Value)";
                    }
                case V4EisValue.COUNT_2BYTE:
                    {
                        return "7.x: (2-byte, Unsigned Value)";
                    }
                case V4EisValue.COUNT_4BYTE:
                    {
                        return "12.x: (4-byte, Unsigned Value)";
                    }
                case V4EisValue.ACCESS_4BYTE:
                    {
                        return "12.x: (4-byte, Unsigned Value)";
                    }
                case V4EisValue.ASCIICHAR_1BYTE:
                    {
                        return "5.x: (8-bit, Unsigned Value)";
                    }
                case V4EisValue.COUNTER_1BYTE:
                    {
                        return "5.x: (8-bit, Unsigned Value)";
                    }
                case V4EisValue.STRING_14BYTE:
                    {
                        return "1.x: (1-bit)";
                    }
                default:
                    {
                        return "1.x: (1-bit)";
                    }
            }
        }

        public static String CreateSignalViewerLineNoPrefix(KnxComObject knxObject, int rowIndex, String valueString, out String errorMessage)
        {
            try
            {
                // Builds "IIIIGGGG=value". IIII is rowIndex + 1 and GGGG is the sending group
                // address, both in uppercase hex padded to four digits. The value is checked
                // against the range of the DPT's main type. A missing input gives "" with an empty
                // errorMessage; a range or parse failure gives "" with a message.
                String result = "";
                float param1Float;
                int param1Int;
                uint param2Uint;
                errorMessage = "";
                if (valueString == null || valueString == "" || knxObject == null || knxObject.SendingGA == null || knxObject.Dpt == null) { return ""; }
                // Row index 9 becomes "000A" and address 2563 becomes "0A03", so a 1-bit value "1"
                // yields "000A0A03=1". PadLeft never truncates, so a row index of 65535 or more
                // gives five digits.
                String objectIdentifier = (rowIndex + 1).ToString("X");
                objectIdentifier = objectIdentifier.PadLeft(4, '0');
                String sendingGAString = (knxObject.SendingGA.Address).ToString("X");
                sendingGAString = sendingGAString.PadLeft(4, '0');
                // Main types without a DptGroup, such as 10, 11, 23 and 232, produce no line.
                DptGroup? dptType = GetDPTGroup((ushort)knxObject.Dpt.Value);
                if (dptType == null) { return ""; }
                switch (dptType)
                {
                    case DptGroup.X1:
                        {
                            // The integer groups use Convert.ToInt32, which throws on non-numeric
                            // text. The catch at the end then sets a generic message instead of a
                            // range message.
                            param1Int = Convert.ToInt32(valueString);
                            if (param1Int != 0 && param1Int != 1)
                            {
                                errorMessage = Properties.Resources.message_knx_invalidBinary;
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    case DptGroup.X2:
                        {
                            // 2-bit values must be 0 to 3.
                            param1Int = Convert.ToInt32(valueString);
                            if (param1Int < 0 || param1Int > 3)
                            {
                                errorMessage = String.Format(Properties.Resources.message_knx_invalidPositiveScale, "0", "3");
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    case DptGroup.X3:
                        {
                            param1Int = Convert.ToInt32(valueString);
                            if (param1Int < 0 || param1Int > 15)
                            {
                                errorMessage = String.Format(Properties.Resources.message_knx_invalidPositiveScale, "0", "15");
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    case DptGroup.X4:
                        {
                            // DptGroup.X4 and X5 both allow 0 to 255.
                            param1Int = Convert.ToInt32(valueString);
                            if (param1Int < 0 || param1Int > 255)
                            {
                                errorMessage = String.Format(Properties.Resources.message_knx_invalidPositiveScale, "0", "255");
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    case DptGroup.X5:
                        {
                            param1Int = Convert.ToInt32(valueString);
                            if (param1Int < 0 || param1Int > 255)
                            {
                                errorMessage = String.Format(Properties.Resources.message_knx_invalidPositiveScale, "0", "255");
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    case DptGroup.X6:
                        {
                            param1Int = Convert.ToInt32(valueString);
                            // Signed 8-bit values are limited to -127..127, so -128 is refused.
                            if (param1Int < -127 || param1Int > 127)
                            {
                                errorMessage = String.Format(Properties.Resources.message_knx_invalidPositiveScale, "-127", "127");
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    case DptGroup.X7:
                        {
                            param1Int = Convert.ToInt32(valueString);
                            // 2-byte unsigned values must be 0 to 65535.
                            if (param1Int < 0 || param1Int > 65535)
                            {
                                errorMessage = String.Format(Properties.Resources.message_knx_invalidPositiveScale, "0", 65535.ToString());
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    case DptGroup.X8:
                        {
                            param1Int = Convert.ToInt32(valueString);
                            // Signed 16-bit values are limited symmetrically to ±32767, so -32768
                            // is refused.
                            int max = 32767;
                            if (param1Int < -max || param1Int > max)
                            {
                                errorMessage = String.Format(Properties.Resources.message_knx_invalidPositiveScale, (-max).ToString(), max.ToString());
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    case DptGroup.X9:
                        {
                            // Float parsing follows the current culture. Any comma decimal
                            // separator in the printed value is replaced by a dot, so 21,5 is
                            // written as 21.5.
                            if (!float.TryParse(valueString, out param1Float))
                            {
                                errorMessage = Properties.Resources.message_knx_invalidFloat;
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Float.ToString().Replace(",", ".");
                            break;
                        }
                    case DptGroup.X12:
                        {
                            // Any uint from 0 to 4294967295 passes; a negative or non-numeric
                            // value gives the integer message.
                            if (!uint.TryParse(valueString, out param2Uint))
                            {
                                errorMessage = Properties.Resources.message_knx_invalidInteger;
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param2Uint.ToString();
                            break;
                        }
                    case DptGroup.X13:
                        {
                            if (!int.TryParse(valueString, out param1Int))
                            {
                                errorMessage = Properties.Resources.message_knx_invalidInteger;
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    case DptGroup.X14:
                        {
                            // 4-byte floats use the same culture-aware parse and dot replacement
                            // as the 9.x group.
                            if (!float.TryParse(valueString, out param1Float))
                            {
                                errorMessage = Properties.Resources.message_knx_invalidFloat;
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Float.ToString().Replace(",", ".");
                            break;
                        }
                    case DptGroup.X20:
                        {
                            // Type 20 values share the 0–255 range of the 8-bit unsigned groups.
                            param1Int = Convert.ToInt32(valueString);
                            if (param1Int < 0 || param1Int > 255)
                            {
                                errorMessage = String.Format(Properties.Resources.message_knx_invalidPositiveScale, "0", "255");
                                return "";
                            }
                            result = objectIdentifier + sendingGAString + "=" + param1Int.ToString();
                            break;
                        }
                    default:
                        {
                            return "";
                        }
                }

                return result;
            }
            catch
            {
                // Any exception, such as a failed Convert.ToInt32, ends here with a fixed message
                // in place of a range message.
                errorMessage = "Error when creating the Update value line.";
                return "";
            }
        }

        public static DptGroup? GetDPTGroup(UInt16 value)
        {
            // Uses the high byte as the main type: 0x0901 gives 9 and DptGroup.X9. Main types 0,
            // 10, 11, 15 to 19 and anything above 20 return null.
            switch (((int)value & 0xFF00) >> 8)
            {
                case 1:
                    {
                        return DptGroup.X1;
                    }
                case 2:
                    {
                        return DptGroup.X2;
                    }
                case 3:
                    {
                        return DptGroup.X3;
                    }
                case 4:
                    {
                        return DptGroup.X4;
                    }
                case 5:
                    {
                        return DptGroup.X5;
                    }
                case 6:
                    {
                        return DptGroup.X6;
                    }
                case 7:
                    {
                        return DptGroup.X7;
                    }
                case 8:
                    {
                        return DptGroup.X8;
                    }
                case 9:
                    {
                        return DptGroup.X9;
                    }
                case 12:
                    {
                        return DptGroup.X12;
                    }
                case 13:
                    {
                        return DptGroup.X13;
                    }
                case 14:
                    {
                        return DptGroup.X14;
                    }
                case 20:
                    {
                        return DptGroup.X20;
                    }
                default:
                    {
                        return null;
                    }
            }
        }

        internal static String GetUnitsFromRegister(String units, out float param1conversion, out float param2conversion)
        {
            // Both out values start at 0 and 1 and change only for units that have their own
            // block. Null, unknown and directly mapped units all return these defaults.
            param1conversion = 0;
            param2conversion = 1;
            // Null, unknown units and the listed non-physical unit texts all fall back to 9.x.
            if (units == null)
            {
                return "9.x: (2-byte, Float Value)";
            }

            // Matching is exact and case-sensitive: "kWh" maps to 13.013, but "KWH" falls through
            // to the default.
            switch (units)
            {
                case "DATE": { return "9.x: (2-byte, Float Value)"; }
                case "DATE TIME": { return "9.x: (2-byte, Float Value)"; }
                case "NLLCU": { return "9.x: (2-byte, Float Value)"; }
                case "BAUDS": { return "9.x: (2-byte, Float Value)"; }
                case "BITTIMES": { return "9.x: (2-byte, Float Value)"; }
                case "TBL_OnTime": { return "9.x: (2-byte, Float Value)"; }
                case "h m s": { return "9.x: (2-byte, Float Value)"; }
                case "D M Y": { return "9.x: (2-byte, Float Value)"; }
                case "Units HCA": { return "9.x: (2-byte, Float Value)"; }
                case "without units": { return "9.x: (2-byte, Float Value)"; }
                case "t": { return "9.x: (2-byte, Float Value)"; }
                case "years": { return "9.x: (2-byte, Float Value)"; }
                case "months": { return "9.x: (2-byte, Float Value)"; }
                // A single space is matched as its own unit text.
                case " ": { return "9.x: (2-byte, Float Value)"; }

                case "A": { return "14.019: electric current (A)"; }
                case "V": { return "14.027: electric potential (V)"; }
                case "J": { return "14.031: energy (J)"; }
                // Prefixed energy units keep the joule DPT and set only param1conversion: -3 for
                // kJ, -6 for MJ and -9 for GJ.
                case "kJ":
                    {
                        param1conversion = -3;
                        return "14.031: energy (J)";
                    }
                case "MJ":
                    {
                        param1conversion = -6;
                        return "14.031: energy (J)";
                    }
                case "GJ":
                    {
                        param1conversion = -9;
                        return "14.031: energy (J)";
                    }
                case "Wh": { return "13.010: active energy (Wh)"; }
                case "kWh": { return "13.013: active energy (kWh)"; }
                case "MWh":
                    {
                        param1conversion = -3;
                        return "13.013: active energy (kWh)";
                    }
                case "kg": { return "14.051: mass (kg)"; }
                case "kg/h":
                    {
                        param1conversion = -3;
                        param2conversion = 0.2777778f;
                        return "14.052: mass flux (kg/s)";
                    }
                case "W": { return "14.056: power (W)"; }
                case "kW": { return "9.024: power (kW)"; }
                case "MW":
                    {
                        param1conversion = -3;
                        return "9.024: power (kW)";
                    }
                case "BAR":
                    {
                        param1conversion = 5;
                        return "9.006: pressure (Pa)";
                    }
                case "C": { return "9.001: temperature (ºC)"; }
                case "K": { return "9.002: temperature difference (ºK)"; }
                case "F": { return "9.027: temperature (ºF)"; }
                // Days map to the hours DPT with param2conversion 24 and param1conversion left at
                // 0.
                case "d":
                    {
                        param2conversion = 24;
                        return "7.007: time (h)";
                    }
                case "h": { return "7.007: time (h)"; }
                case "min": { return "7.006: time (min)"; }
                case "s": { return "7.005: time (s)"; }
                case "FEET3":
                    {
                        param1conversion = -3;
                        param2conversion = 28.31685f;
                        return "14.076: volume (m3)";
                    }
                case "m3": { return "14.076: volume (m3)"; }
                case "ml":
                    {
                        param1conversion = -3;
                        return "14.051: mass (kg)";
                    }
                // The l, ml and American GALOON units all return the 14.051 label. ml adds
                // param1conversion -3, and the gallon unit adds param2conversion 3.7854118.
                case "l": { return "14.051: mass (kg)"; }
                case "American GALOON":
                    {
                        param2conversion = 3.7854118f;
                        return "14.051: mass (kg)";
                    }
                case "m3/s": { return "14.077: volume flux (m3/s)"; }
                case "m3/min":
                    {
                        param1conversion = -3;
                        param2conversion = 16.666666f;
                        return "14.077: volume flux (m3/s)";
                    }
                case "m3/h": { return "13.002: flow rate (m3/h)"; }
                case "ml/h":
                    {
                        param1conversion = -3;
                        return "9.025: volumne flow (l/h)";
                    }
                case "l/h": { return "9.025: volumne flow (l/h)"; }
                case "American GALOON/min":
                    {
                        param1conversion = -3;
                        param2conversion = 4.40287f;
                        return "9.025: volumne flow (l/h)";
                    }
                case "American GALOON/h":
                    {
                        param2conversion = 3.7854118f;
                        return "9.025: volumne flow (l/h)";
                    }
                case "J/h":
                    {
                        param1conversion = -3;
                        param2conversion = 0.277778f;
                        return "14.056: power (W)";
                    }
                case "kJ/h":
                    {
                        // kJ/h, MJ/h and GJ/h return the watt DPT with param2conversion set to
                        // 0.277778, 277.778 and 277778, and param1conversion left at 0.
                        param2conversion = 0.277778f;
                        return "14.056: power (W)";
                    }
                case "MJ/h":
                    {
                        param2conversion = 277.778f;
                        return "14.056: power (W)";
                    }
                case "GJ/h":
                    {
                        param2conversion = 277778;
                        return "14.056: power (W)";
                    }

                default:
                    {
                        return "9.x: (2-byte, Float Value)";
                    }
            }
        }

        internal static void UpdateConversionIdxObjects(int oldIndex, int newIndex, List<KnxComObject> tempKNXObjects, List<int> changedObjects,
            bool isFilter)
        {
            // Redirects conversion references from oldIndex to newIndex, in FilterIDs when
            // isFilter is set and in OperationIDs otherwise. An object whose ConfigID is already
            // in changedObjects is skipped, so over a series of calls each object changes in at
            // most one. After a 2 → 3 call, a following 3 → 2 call leaves the objects just moved
            // at 3.
            for (int i = 0; i < tempKNXObjects.Count; i++)
            {
                if (!changedObjects.Contains((int)tempKNXObjects[i].ConfigID))
                {
                    if (isFilter)
                    {
                        for (int j = 0; j < tempKNXObjects[i].FilterIDs.Count; j++)
                        {
                            if (tempKNXObjects[i].FilterIDs[j].ConversionIndex == oldIndex)
                            {
                                // The entry is read, changed and stored back at the same list
                                // position. Every matching entry of the object changes in this
                                // call, and its ConfigID is added once per matching entry.
                                ConversionId modId = tempKNXObjects[i].FilterIDs[j];
                                modId.ConversionIndex = (short)(newIndex);
                                tempKNXObjects[i].FilterIDs[j] = modId;
                                changedObjects.Add((int)tempKNXObjects[i].ConfigID);
                            }
                        }
                    }
                    else
                    {
                        for (int j = 0; j < tempKNXObjects[i].OperationIDs.Count; j++)
                        {
                            if (tempKNXObjects[i].OperationIDs[j].ConversionIndex == oldIndex)
                            {
                                ConversionId modId = tempKNXObjects[i].OperationIDs[j];
                                modId.ConversionIndex = (short)(newIndex);
                                tempKNXObjects[i].OperationIDs[j] = modId;
                                changedObjects.Add((int)tempKNXObjects[i].ConfigID);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Flag names are "U", "T", "Ri", "W" and "R", case-sensitive; any other name gives false.
        /// Types for which JalvirixBACnet.TypeIsOutput or TypeIsValue holds get U and W. Types for
        /// which TypeIsInput or TypeIsValue holds get T and R. Ri is never set.
        /// </summary>
        internal static bool GetFlagFromBACnetClient(string flag, BacnetType typeIndex)
        {
            switch (flag)
            {
                case "U":
                    {
                        if (JalvirixBACnet.TypeIsOutput(typeIndex) || JalvirixBACnet.TypeIsValue(typeIndex))
                        {
                            return true;
                        }
                        return false;
                    }

                case "T":
                    {
                        if (JalvirixBACnet.TypeIsInput(typeIndex) || JalvirixBACnet.TypeIsValue(typeIndex))
                        {
                            return true;
                        }
                        return false;
                    }

                case "Ri":
                    {
                        return false;
                    }

                case "W":
                    {
                        if (JalvirixBACnet.TypeIsOutput(typeIndex) || JalvirixBACnet.TypeIsValue(typeIndex))
                        {
                            return true;
                        }
                        return false;
                    }

                case "R":
                    {
                        if (JalvirixBACnet.TypeIsInput(typeIndex) || JalvirixBACnet.TypeIsValue(typeIndex))
                        {
                            return true;
                        }
                        return false;
                    }
            }
            return false;
        }

        internal static String GetDPTStringFromBACType(BacnetType typeIndex)
        {
            String result;
            // AI, AO and AV get 9.x; BI, BO and BV get 1.x; LOOP, MI, MO, MV and ACCUM get 5.x;
            // any other type falls back to 1.x. The results are full combo labels.
            switch (typeIndex)
            {
                case BacnetType.AI: { result = "9.x: (2-byte, Float Value)"; break; }
                case BacnetType.AO: { result = "9.x: (2-byte, Float Value)"; break; }
                case BacnetType.AV: { result = "9.x: (2-byte, Float Value)"; break; }
                case BacnetType.BI: { result = "1.x: (1-bit)"; break; }
                case BacnetType.BO: { result = "1.x: (1-bit)"; break; }
                case BacnetType.BV: { result = "1.x: (1-bit)"; break; }
                case BacnetType.LOOP: { result = "5.x: (8-bit, Unsigned Value)"; break; }
                case BacnetType.MI: { result = "5.x: (8-bit, Unsigned Value)"; break; }
                case BacnetType.MO: { result = "5.x: (8-bit, Unsigned Value)"; break; }
                case BacnetType.MV: { result = "5.x: (8-bit, Unsigned Value)"; break; }
                case BacnetType.ACCUM: { result = "5.x: (8-bit, Unsigned Value)"; break; }
                default: { result = "1.x: (1-bit)"; break; }
            }

            return result;
        }

        internal static V4ReadWriteMode GetV4ReadWriteMode(bool R, bool W, bool T, bool U)
        {
            // U does not affect the result. W with R or T gives READWRITE, R or T alone gives
            // READ, and W alone gives WRITE. No flags at all also gives READWRITE.
            if (W && (R || T))
            {
                return V4ReadWriteMode.READWRITE;
            }
            else if (R || T)
            {
                return V4ReadWriteMode.READ;
            }
            else if(W)
            {
                return V4ReadWriteMode.WRITE;
            }
            return V4ReadWriteMode.READWRITE;
        }

        public static ushort GetNextGA(List<KnxComObject> _knxObjects)
        {
            // Returns one more than the highest SendingGA address, or 1 for a null or empty list;
            // addresses 2048 and 2563 give 2564. In the default unchecked context the ushort
            // increment wraps, so a highest address of 65535 gives 0. Every object must have a
            // SendingGA.
            ushort result = 0;
            if (_knxObjects == null) { return ++result; }
            foreach (KnxComObject knxObj in _knxObjects)
            {
                if (knxObj.SendingGA.Address >= result)
                {
                    result = knxObj.SendingGA.Address;
                }
            }
            return ++result;
        }

        public static BacnetType GetBACTypeFromKNXEIS(String dpt)
        {
            // Null gives AV. Only main type 1 is binary, so "12.x" and "14.x" stay analog.
            if (dpt == null) { return BacnetType.AV; }
            if (dpt.ToString().StartsWith("1."))
            {
                return BacnetType.BV;
            }
            return BacnetType.AV;
        }

        public static bool CheckKNXAddresses(string value)
        {
            // Null is invalid, while "" and "0" count as no address. Each comma-separated piece is
            // checked untrimmed, and the first failure rejects the whole string. ValidKNXAddresses
            // differs by accepting null and rejecting "0".
            if (value == null) { return false; }
            if (value == "" || value == "0") { return true; }
            foreach (String s in value.Split(','))
            {
                UInt16 address = 0;
                if (!JalvirixKnx.ConvertStringToKNXAddress(s, out address)) { return false; }
            }
            return true;
        }

        #endregion
    }
}
