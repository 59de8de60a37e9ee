namespace QuameTix.Protocols.DALI.External
{
    /// <summary>
    /// Tags of the DALI nodes in the configuration sent to the gateway. DALI is the node of the
    /// whole external protocol and PORT its child; each port item holds the port's settings and
    /// its ECG, binary input and instance nodes; ECG and binary input items hold their settings,
    /// then their tags and conversion tables, numbered as the items of an instance.
    /// </summary>
    internal enum Tag
    {
        DALI = 5,
        PORT = 1,

        PORT_TYPE = 1,
        UPDATE_INIT = 2,
        ECG = 3,
        BINARY_INPUTS = 4,
        PORT_POWER_BUS = 5,
        FAIL_LEVEL = 6,
        FAIL_MODE = 7,
        FRAME_TIME = 8,
        INPUT_DEVICE_INSTANCES = 9,
        ENABLE_INSTANCE_EVENTS = 10,
        ENABLE_INSTANCE_POLL = 11,

        ECG_ITEM = 1,
        BINARY_INPUT = 1,
        INSTANCE = 1,

        ECG_SHORT_ADRESS = 1,
        OBJECT_TYPE = 2,
        BINARY_INPUT_CONFIG = 1,
        TAGS_TABLE_HEADER = 4,
        BI_TAGS_TABLE_HEADER = 4,
        CONVERSION_ID = 5,
        BI_CONVERSION_ID = 5
    }
}
