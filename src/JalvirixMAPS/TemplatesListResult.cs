using QuameTix;
using System.Collections.Generic;

namespace JalvirixMAPS
{
    /// <summary>
    /// Answer of the template service to a templates request for a protocol pair.
    /// </summary>
    public class TemplatesListResult
    {
        public List<TemplateResult> templates { get; set; } = new List<TemplateResult>();
    }
}
