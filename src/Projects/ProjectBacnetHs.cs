using QuameTix.Protocols.HS;

namespace QuameTix.Projects
{
    /// <summary>
    /// BACnet server to Hisense or Hitachi project; the external protocol it is made with
    /// (HISENSE or HITACHI) tells the two apart.
    /// </summary>
    public class ProjectBacnetHs : ProjectBacnetAc
    {
        public ProjectBacnetHs(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, new ExternalHs(_external == External_Protocol.HITACHI, initializeForm), initializeForm)
        {
        }

        public override CompId CompatibilityID
        {
            get { return _externalProtocol == External_Protocol.HITACHI ? CompId.HI_AC_BAC : CompId.HS_AC_BAC; }
        }
    }
}
