/*
 * Binds the BACnet-to-VRF project to an ExternalFJ side and its compatibility id, passing
 * initializeForm to both the base and ExternalFJ.
 */
using QuameTix.Protocols.FJ;

namespace QuameTix.Projects
{
    /// <summary>
    /// BACnet server to Fujitsu VRF project.
    /// </summary>
    public class ProjectBacnetFj : ProjectBacnetAc
    {
        public ProjectBacnetFj(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, new ExternalFJ(initializeForm), initializeForm)
        {
        }

        public override CompId CompatibilityID
        {
            get { return CompId.UTY_VBGX; }
        }
    }
}
