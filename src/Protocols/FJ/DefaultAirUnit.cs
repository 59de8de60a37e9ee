using System.Collections.Generic;

namespace QuameTix.Protocols.FJ
{
    /// <summary>
    /// The extra parameters an air unit starts with, before the gateway reports its own (a unit
    /// added by hand keeps them), and the look-ups on a unit's list of them.
    /// </summary>
    public class DefaultAirUnit
    {
        /// <summary>
        /// The master outdoor unit of the unit's refrigerant system (refrigerant and unit number);
        /// the remote controller group of the unit, -1 when it has none; whether the outdoor unit
        /// measures its power and supports the energy saving that the power monitor needs.
        /// </summary>
        private readonly List<FJAirUnitParam> _defaultParams = new List<FJAirUnitParam>()
        {
            new FJAirUnitParam("MASTER_REFR", 0),
            new FJAirUnitParam("MASTER_UNIT_NO", 0),
            new FJAirUnitParam("RCG_REFR", -1),
            new FJAirUnitParam("RCG_UNIT", -1),
            new FJAirUnitParam("POWER_MONITOR", 0),
            new FJAirUnitParam("ENERGY_SAVING_SUPPORT", 0)
        };

        /// <summary>
        /// A new list with a copy of each default parameter.
        /// </summary>
        public List<FJAirUnitParam> LoadDefaultParams()
        {
            List<FJAirUnitParam> parameters = new List<FJAirUnitParam>();
            foreach (FJAirUnitParam param in _defaultParams)
            {
                parameters.Add(new FJAirUnitParam(param.name, param.value));
            }
            return parameters;
        }

        /// <summary>
        /// Sets the parameter of that name in the list, adding it when the list has none.
        /// </summary>
        public List<FJAirUnitParam> UpdateParamsArray(List<FJAirUnitParam> parameters, string key, int value)
        {
            FJAirUnitParam param = parameters.Find(x => x.name == key);
            if (param == null)
            {
                parameters.Add(new FJAirUnitParam(key, value));
            }
            else
            {
                param.value = value;
            }
            return parameters;
        }

        /// <summary>
        /// The value of the parameter of that name; -1 when the list has none.
        /// </summary>
        public int GetParamValue(List<FJAirUnitParam> parameters, string key)
        {
            FJAirUnitParam param = parameters.Find(x => x.name == key);
            return param == null ? -1 : param.value;
        }
    }
}
