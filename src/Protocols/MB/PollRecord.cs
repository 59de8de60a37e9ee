namespace QuameTix.Protocols.MB
{
    /// <summary>
    /// One read request the Modbus master repeats: registers regStart to regStop (both included)
    /// of one device with one function, covering the enabled objects indexFirst to indexLast.
    /// </summary>
    public class PollRecord
    {
        public int device;
        public FunctionCodes func;
        public int regStart;
        public int regStop;
        public int indexFirst;
        public int indexLast;
    }
}
