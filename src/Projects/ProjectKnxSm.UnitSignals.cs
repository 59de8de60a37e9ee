/*
 * Adds and removes the SM and KNX signals of one SM unit. Creation shifts existing config IDs in
 * both protocols to open a gap, fills that gap, then re-sorts both lists.
 */
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.KNX.Internal.HVAC;
using QuameTix.Protocols.SM;
using System.Linq;
namespace QuameTix.Projects
{
    public partial class ProjectKnxSm : Project
    {
        private void DeleteUnitSignals(SMUnit unit)
        {
            int unitIndex = unit.idx;
            // ToList takes a snapshot of the unit's objects before any DeleteObject call runs, and
            // the descending order deletes the highest config IDs first.
            foreach (SMObject itemToRemove in mExternal._smObjects.Where(s => s.unitID == unitIndex).ToList().OrderByDescending(s => s.configID).ToList())
            {
                DeleteObject(itemToRemove.configID);
            }
        }

        public void CreateUnitSignals(SMUnit unit)
        {
            int configIDInit = CalculteIdToInsert(unit.idx);
            int numNewSignals = GetSignalsToAdd(unit, mInternal.operatingModeConfig, mInternal.fanSpeedConfig, mInternal.tempSensorConfig);
            mInternal.IncrementIdxConfig(configIDInit - 1, numNewSignals);
            mExternal.IncrementIdxConfig(configIDInit - 1, numNewSignals);

            CreateSignalsWithParams(unit, mInternal.operatingModeConfig, mInternal.fanSpeedConfig, mInternal.tempSensorConfig, configIDInit);

            // Re-sorting both lists by config ID keeps position i in _knxObjects and _smObjects on
            // the same signal, which PreXBLActions relies on when pairing them.
            mInternal._knxObjects = mInternal._knxObjects.OrderBy(x => x.ConfigID).ToList();
            mExternal._smObjects = mExternal._smObjects.OrderBy(x => x.configID).ToList();
        }
    }
}
