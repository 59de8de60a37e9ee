/*
 * Builds a KNX air conditioning project whose external protocol is a new ExternalPA, created with
 * the same initializeForm flag the base class gets, and reports compatibility id PA_AC_KNX.
 */
using QuameTix.Protocols.PA;

namespace QuameTix.Projects
{
    /// <summary>
    /// KNX to Panasonic project.
    /// </summary>
    public class ProjectKnxPA : ProjectKnxAc
    {
        public ProjectKnxPA(Internal_Protocol _internal, External_Protocol _external, bool initializeForm = true)
            : base(_internal, _external, new ExternalPA(initializeForm), initializeForm)
        {
        }

        public override CompId CompatibilityID
        {
            get { return CompId.PA_AC_KNX; }
        }
    }
}
