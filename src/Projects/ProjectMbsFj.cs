/*
 * Variant of the ProjectMbsAc Modbus server project whose external side is an ExternalFJ, built
 * with the same initializeForm flag, and whose compatibility id is FJ_AC_MBS.
 */
using QuameTix.Protocols.FJ;

namespace QuameTix.Projects
{
    /// <summary>
    /// Modbus server to Fujitsu VRF project.
    /// </summary>
    public class ProjectMbsFj : ProjectMbsAc
    {
        public ProjectMbsFj(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, new ExternalFJ(initializeForm), initializeForm)
        {
        }

        public override CompId CompatibilityID
        {
            get { return CompId.FJ_AC_MBS; }
        }
    }
}
