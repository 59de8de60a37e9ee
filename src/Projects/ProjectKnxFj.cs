/*
 * Builds a KNX project whose external side is an ExternalFJ, created with the same form flag and
 * handed to the ProjectKnxAc base; it reports FJ_AC_KNX compatibility.
 */
using QuameTix.Protocols.FJ;

namespace QuameTix.Projects
{
    /// <summary>
    /// KNX to Fujitsu VRF project.
    /// </summary>
    public class ProjectKnxFj : ProjectKnxAc
    {
        public ProjectKnxFj(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, new ExternalFJ(initializeForm), initializeForm)
        {
        }

        public override CompId CompatibilityID
        {
            get { return CompId.FJ_AC_KNX; }
        }
    }
}
