/*
 * Builds on ProjectBacnetAc, handing it an ExternalPA external side created with the same
 * initializeForm flag, and reports CompId.PA_AC_BAC as its compatibility ID.
 */
using QuameTix.Protocols.PA;

namespace QuameTix.Projects
{
    /// <summary>
    /// BACnet server to Panasonic project.
    /// </summary>
    public class ProjectBACnetPA : ProjectBacnetAc
    {
        public ProjectBACnetPA(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, new ExternalPA(initializeForm), initializeForm)
        {
        }

        public override CompId CompatibilityID
        {
            get { return CompId.PA_AC_BAC; }
        }
    }
}
