/*
 * Plugs the PA bus protocol into the Modbus server air-conditioner project, giving it its bus side
 * and compatibility ID.
 */
using QuameTix.Protocols.PA;

namespace QuameTix.Projects
{
    /// <summary>
    /// Modbus server to Panasonic project.
    /// </summary>
    public class ProjectMBSPA : ProjectMbsAc
    {
        public ProjectMBSPA(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, new ExternalPA(initializeForm), initializeForm)
        {
        }

        public override CompId CompatibilityID
        {
            get { return CompId.PA_AC_MBS; }
        }
    }
}
