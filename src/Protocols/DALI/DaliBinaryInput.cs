/*
 * Holds the settings of one binary input and converts them between three forms: XML attributes, a
 * copy of another instance, and a fixed 16-byte configuration block. The XML constructor and ToXML
 * use the same attribute names, so writing an input and reading it back restores every property.
 * Several attribute names differ from the property names, such as "Mode" for WorkingMode and
 * "SwitchingMode" for SwitchMode. GetBinaryConfigXBLArray packs the same values into a byte layout
 * with fixed offsets, and most fields there are cut down to a single byte.
 */
using System;
using System.Globalization;
using System.Text;
using System.Xml;

namespace QuameTix.Protocols.DALI
{
    public class DaliBinaryInput
    {
        public int Index { get; set; }
        public int PortIndex { get; set; }

        public DaliBiMode WorkingMode { get; set; }

        public DaliBiTarget TargetMode { get; set; }
        /// <summary>
        /// Kept as a double, but the byte block stores it as a 4-byte float, so precision beyond
        /// float is lost there; XML keeps it as text written with the invariant culture.
        /// </summary>
        public double Level { get; set; }

        public int Scene { get; set; }

        public DaliBiSwitchMode SwitchMode { get; set; }
        public bool CyclicSending { get; set; }
        /// <summary>
        /// Stored in the byte block as an unsigned 16-bit value, so values outside 0..65535 wrap,
        /// e.g. 70000 becomes 4464.
        /// </summary>
        public int CyclicTime { get; set; }

        /// <summary>
        /// Also stored as 16 bits in the byte block; the default 500 (0x01F4) gives bytes F4 01 on
        /// a little-endian machine.
        /// </summary>
        public int Time { get; set; }
        public DaliBiDimmerMode DimmerMode { get; set; }

        /// <summary>
        /// Only the lowest byte of this and GroupIndex reaches the byte block, e.g. 300 would be
        /// written as 44.
        /// </summary>
        public int ShortAddress { get; set; }
        public int GroupIndex { get; set; }

        /// <summary>
        /// Index and PortIndex are not set here and stay 0; the other properties get working
        /// defaults, with the level at 100 and the cyclic time at 10.
        /// </summary>
        public DaliBinaryInput()
        {
            WorkingMode = DaliBiMode.INT;
            DimmerMode = DaliBiDimmerMode.STEP_UP;
            SwitchMode = DaliBiSwitchMode.LEVEL;
            Level = 100;
            Scene = 0;
            CyclicSending = false;
            CyclicTime = 10;
            TargetMode = DaliBiTarget.BDCAST;
            GroupIndex = 0;
            ShortAddress = 0;
            Time = 500;
        }

        /// <summary>
        /// Copies every property one by one; all of them are value types, so the new instance is
        /// fully independent of the source.
        /// </summary>
        public DaliBinaryInput(DaliBinaryInput baseObject)
        {
            CyclicSending = baseObject.CyclicSending;
            CyclicTime = baseObject.CyclicTime;
            DimmerMode = baseObject.DimmerMode;
            GroupIndex = baseObject.GroupIndex;
            Index = baseObject.Index;
            Level = baseObject.Level;
            PortIndex = baseObject.PortIndex;
            Scene = baseObject.Scene;
            ShortAddress = baseObject.ShortAddress;
            SwitchMode = baseObject.SwitchMode;
            TargetMode = baseObject.TargetMode;
            Time = baseObject.Time;
            WorkingMode = baseObject.WorkingMode;
        }

        /// <summary>
        /// Index, PortIndex, CyclicSending and CyclicTime fall back to defaults when missing, and
        /// Index takes the caller's position. The other attributes are read directly, so a missing
        /// one makes Attributes[...] return null and the .Value access throws.
        /// </summary>
        public DaliBinaryInput(XmlNode node, int index)
        {
            Index = JalvirixXML.GetAttributeWithDefault(node, "Index", index);
            PortIndex = JalvirixXML.GetAttributeWithDefault(node, "PortIndex", 0);
            WorkingMode = (DaliBiMode)Convert.ToInt32(node.Attributes["Mode"].Value);
            // The invariant culture makes "50.5" read the same on any machine locale, matching how
            // ToXML writes it.
            Level = Convert.ToDouble(node.Attributes["Level"].Value, CultureInfo.InvariantCulture);
            Scene = Convert.ToInt32(node.Attributes["Scene"].Value);
            SwitchMode = (DaliBiSwitchMode)Convert.ToInt32(node.Attributes["SwitchingMode"].Value);
            CyclicSending = JalvirixXML.GetAttributeWithDefault(node, "CyclicSending", false);
            CyclicTime = JalvirixXML.GetAttributeWithDefault(node, "CyclicTime", 10);
            Time = Convert.ToInt32(node.Attributes["Time"].Value);
            DimmerMode = (DaliBiDimmerMode)Convert.ToInt32(node.Attributes["DimmerMode"].Value);
            TargetMode = (DaliBiTarget)Convert.ToInt32(node.Attributes["TargetMode"].Value);
            ShortAddress = Convert.ToInt32(node.Attributes["ShortAddress"].Value);
            GroupIndex = Convert.ToInt32(node.Attributes["GroupIndex"].Value);
        }

        #region Methods

        /// <summary>
        /// Enums are written as their integer values and CyclicSending as "True"/"False", which are
        /// the forms the XML constructor reads back.
        /// </summary>
        internal XmlNode ToXML(XmlDocument xDoc)
        {
            XmlElement eleBI = xDoc.CreateElement("BinaryInput");
            eleBI.SetAttribute("Index", Index.ToString());
            eleBI.SetAttribute("PortIndex", PortIndex.ToString());
            eleBI.SetAttribute("Mode", ((int)WorkingMode).ToString());
            eleBI.SetAttribute("Level", Level.ToString(CultureInfo.InvariantCulture));
            eleBI.SetAttribute("Scene", Scene.ToString());
            eleBI.SetAttribute("SwitchingMode", ((int)SwitchMode).ToString());
            eleBI.SetAttribute("CyclicSending", CyclicSending.ToString());
            eleBI.SetAttribute("CyclicTime", CyclicTime.ToString());
            eleBI.SetAttribute("Time", Time.ToString());
            eleBI.SetAttribute("DimmerMode", ((int)DimmerMode).ToString());
            eleBI.SetAttribute("TargetMode", ((int)TargetMode).ToString());
            eleBI.SetAttribute("ShortAddress", ShortAddress.ToString());
            eleBI.SetAttribute("GroupIndex", GroupIndex.ToString());
            return eleBI;
        }

        /// <summary>
        /// Offsets: 0 mode, 1 switch mode, 2-5 level (float), 6 scene, 7 cyclic flag, 8-9 cyclic
        /// time, 10 dimmer flag, 11-12 time, 13 target, 14 group, 15 short address. Multi-byte
        /// values use BitConverter's machine byte order, and taking element [0] of an int gives its
        /// low byte on little-endian machines.
        /// </summary>
        internal Byte[] GetBinaryConfigXBLArray()
        {
            Byte[] binaryInputType;
            binaryInputType = new Byte[16];

            //Work mode
            Buffer.BlockCopy(
                new Byte[] {
                BitConverter.GetBytes((int)this.WorkingMode)[0]
                }, 0, binaryInputType, 0, 1);

            //Switch mode
            Buffer.BlockCopy(
                new Byte[] {
                BitConverter.GetBytes((int)this.SwitchMode)[0]
                }, 0, binaryInputType, 1, 1);

            //Level
            Buffer.BlockCopy(
                BitConverter.GetBytes((float)this.Level),
                0, binaryInputType, 2, 4);

            // Scene keeps only its low byte, so scenes above 255 wrap.
            Buffer.BlockCopy(
            new Byte[] {
                BitConverter.GetBytes(this.Scene)[0]
            }, 0, binaryInputType, 6, 1);

            // BitConverter turns a bool into a single byte, 1 for true and 0 for false.
            Buffer.BlockCopy(
            new Byte[] {
                BitConverter.GetBytes(this.CyclicSending)[0]
            }, 0, binaryInputType, 7, 1);

            Buffer.BlockCopy(
                BitConverter.GetBytes((UInt16)this.CyclicTime),
                0, binaryInputType, 8, 2);

            // The flag is 1 only when DimmerMode equals the enum's zero value, and 0 for any other
            // mode.
            int dimmerMode = (this.DimmerMode != default(DaliBiDimmerMode) ? 0 : 1);
            Buffer.BlockCopy(
            new Byte[] {
                BitConverter.GetBytes(dimmerMode)[0]
            }, 0, binaryInputType, 10, 1);

            Buffer.BlockCopy(
                BitConverter.GetBytes((UInt16)this.Time),
                0, binaryInputType, 11, 2);

            // TargetMode, GroupIndex and ShortAddress each keep only their low byte.
            Buffer.BlockCopy(
            new Byte[] {
                BitConverter.GetBytes((int)this.TargetMode)[0]
            }, 0, binaryInputType, 13, 1);

            Buffer.BlockCopy(
            new Byte[] {
                BitConverter.GetBytes(this.GroupIndex)[0]
            }, 0, binaryInputType, 14, 1);

            Buffer.BlockCopy(
            new Byte[] {
                BitConverter.GetBytes(this.ShortAddress)[0]
            }, 0, binaryInputType, 15, 1);

            return binaryInputType;
        }

        #endregion Methods
    }
}
