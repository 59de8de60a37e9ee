/*
 * Holds one Modbus TCP node of the master: its address, port, frame timings and the devices
 * reached through it. A node is created empty, copied from another node, or read from a "Node"
 * element whose attributes carry the settings and whose "Device" children each become an
 * MbmDevice. ToXML writes the same attribute names, and appends each device's ToXML output, so a
 * saved node reads back through the XmlNode constructor.
 */
using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;

namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// A Modbus TCP server reached by the master, with the devices behind it; saved as a "Node"
    /// element of the project file. Times are in milliseconds.
    /// </summary>
    public class MbmTcpNode
    {
        public int Index { get; set; }
        public string Description { get; set; }
        public IPAddress IPAddress { get; set; }
        public int Port { get; set; }
        public int TimeInterFrame { get; set; }
        public int TimeInterFrameOnSlvChg { get; set; }
        public int TimeoutRetry { get; set; }
        public int TimeoutConn { get; set; }
        public int TimeoutRx { get; set; }
        public List<MbmDevice> ContainedDevices { get; set; }

        public MbmTcpNode()
        {
            Description = "";
            IPAddress = IPAddress.Any;
            ContainedDevices = new List<MbmDevice>();
        }

        /// <summary>
        /// Copies the settings; the new node shares the device list of the source.
        /// </summary>
        public MbmTcpNode(MbmTcpNode baseObject)
        {
            Index = baseObject.Index;
            Description = baseObject.Description;
            IPAddress = baseObject.IPAddress;
            Port = baseObject.Port;
            TimeInterFrame = baseObject.TimeInterFrame;
            TimeInterFrameOnSlvChg = baseObject.TimeInterFrameOnSlvChg;
            TimeoutRetry = baseObject.TimeoutRetry;
            TimeoutConn = baseObject.TimeoutConn;
            TimeoutRx = baseObject.TimeoutRx;
            ContainedDevices = baseObject.ContainedDevices;
        }

        public MbmTcpNode(XmlNode node)
        {
            // Every attribute is required: a missing one makes node.Attributes[...] return null
            // and throws here, and Convert.ToInt32 or IPAddress.Parse throw on text they cannot
            // read. Nothing is caught, so the exception reaches the caller.
            Index = Convert.ToInt32(node.Attributes["Index"].Value);
            Description = node.Attributes["Description"].Value;
            IPAddress = IPAddress.Parse(node.Attributes["IP"].Value);
            Port = Convert.ToInt32(node.Attributes["Port"].Value);
            TimeInterFrame = Convert.ToInt32(node.Attributes["TimeInterFrame"].Value);
            TimeInterFrameOnSlvChg = Convert.ToInt32(node.Attributes["TimeInterFrameOnSlvChg"].Value);
            TimeoutRetry = Convert.ToInt32(node.Attributes["TimeoutRetry"].Value);
            TimeoutConn = Convert.ToInt32(node.Attributes["TimeoutConn"].Value);
            TimeoutRx = Convert.ToInt32(node.Attributes["TimeoutRx"].Value);
            ContainedDevices = new List<MbmDevice>();
            // SelectNodes("Device") matches only direct children with that name, in document
            // order, so ContainedDevices keeps the order of the file.
            foreach (XmlNode devNode in node.SelectNodes("Device"))
            {
                ContainedDevices.Add(new MbmDevice(devNode));
            }
        }

        internal XmlElement ToXML(XmlDocument xDoc)
        {
            XmlElement newElement = xDoc.CreateElement("Node");
            newElement.SetAttribute("Index", Index.ToString());
            newElement.SetAttribute("Description", Description);
            // IPAddress.ToString gives the text form that IPAddress.Parse reads back in the
            // XmlNode constructor.
            newElement.SetAttribute("IP", IPAddress.ToString());
            newElement.SetAttribute("Port", Port.ToString());
            newElement.SetAttribute("TimeInterFrame", TimeInterFrame.ToString());
            newElement.SetAttribute("TimeInterFrameOnSlvChg", TimeInterFrameOnSlvChg.ToString());
            newElement.SetAttribute("TimeoutRetry", TimeoutRetry.ToString());
            newElement.SetAttribute("TimeoutConn", TimeoutConn.ToString());
            newElement.SetAttribute("TimeoutRx", TimeoutRx.ToString());
            // Devices are appended in list order, matching the order the XmlNode constructor
            // rebuilds.
            foreach (MbmDevice device in ContainedDevices)
            {
                newElement.AppendChild(device.ToXML(xDoc));
            }
            return newElement;
        }
    }
}
