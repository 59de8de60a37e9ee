/*
 * Holds one port's bus settings and the gear, groups, binary inputs and input devices attached to
 * it. The copy constructor rebuilds each list element through that element's own copy constructor.
 */
using System.Collections.Generic;
using QuameTix.Protocols.DALI.Inputs;

namespace QuameTix.Protocols.DALI
{
    public class DaliPort
    {
        public int Index { get; set; }
        public bool UpdateOnInit { get; set; }
        public bool PowerBus { get; set; }
        public int ChannelID { get; set; }
        public int TimeInterFrame { get; set; }
        public List<DaliEcg> EcgList { get; set; }
        public List<DaliGroup> GroupList { get; set; }
        public List<DaliBinaryInput> BinaryInputs { get; set; }
        public List<DaliInputDevice> InputDeviceList { get; set; }
        public float FailSafeLevel { get; set; }
        public bool EnabledFailsafe { get; set; }
        public DALIFailSignalMode FailSignalMode { get; set; }
        public bool EnableInstEvents { get; set; }
        public bool EnableInstPoll { get; set; }

        /// <summary>
        /// The new port gets new lists, so adding or removing items does not affect the source. How
        /// deep each element is copied depends on its type; for example, a copied DaliEcg still
        /// shares its Groups list with the original.
        /// </summary>
        public DaliPort(DaliPort baseObject)
        {
            EcgList = new List<DaliEcg>();
            foreach (DaliEcg ecg in baseObject.EcgList)
            {
                EcgList.Add(new DaliEcg(ecg));
            }

            InputDeviceList = new List<DaliInputDevice>();
            foreach (DaliInputDevice prevInput in baseObject.InputDeviceList)
            {
                InputDeviceList.Add(new DaliInputDevice(prevInput));
            }
            GroupList = new List<DaliGroup>();
            foreach (DaliGroup group in baseObject.GroupList)
            {
                GroupList.Add(new DaliGroup(group));
            }
            BinaryInputs = new List<DaliBinaryInput>();
            foreach (DaliBinaryInput bi in baseObject.BinaryInputs)
            {
                BinaryInputs.Add(new DaliBinaryInput(bi));
            }
            ChannelID = baseObject.ChannelID;
            Index = baseObject.Index;
            PowerBus = baseObject.PowerBus;
            UpdateOnInit = baseObject.UpdateOnInit;
            FailSafeLevel = baseObject.FailSafeLevel;
            EnabledFailsafe = baseObject.EnabledFailsafe;
            FailSignalMode = baseObject.FailSignalMode;
            EnableInstEvents = baseObject.EnableInstEvents;
            EnableInstPoll = baseObject.EnableInstPoll;
            TimeInterFrame = baseObject.TimeInterFrame;
        }

        /// <summary>
        /// All four lists start empty so callers can add to them at once; the scalar settings stay
        /// at 0 or false.
        /// </summary>
        public DaliPort()
        {
            EcgList = new List<DaliEcg>();
            GroupList = new List<DaliGroup>();
            BinaryInputs = new List<DaliBinaryInput>();
            InputDeviceList = new List<DaliInputDevice>();
        }
    }
}
