using QuameTix;
using System.Collections.Generic;

namespace JalvirixMAPS
{
    /// <summary>
    /// Answer of the template service to a manufacturers request.
    /// </summary>
    public class ManufacturerListResult
    {
        public List<ManufacturerResult> manufacturers { get; set; } = new List<ManufacturerResult>();
    }
}
