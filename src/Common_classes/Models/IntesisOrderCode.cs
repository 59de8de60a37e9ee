using System.Collections.Generic;

namespace QuameTix.Common_classes.Models
{
    /// <summary>
    /// Default order code of a project as listed in the application catalogue, for example
    /// "INBACDAL064vvoo". The lower-case letters stand for the parts that vary between the products
    /// of the project (capacity, version, options); the products' own codes share the upper-case
    /// part in front of them, which is kept as the child order code.
    /// </summary>
    public class IntesisOrderCode
    {
        public string OrderCode { get; private set; }
        public List<string> ChildOrderCodes { get; private set; }

        public IntesisOrderCode(string orderCode)
        {
            OrderCode = orderCode;
            int length = 0;
            while (length < orderCode.Length && !char.IsLower(orderCode[length]))
            {
                length++;
            }
            ChildOrderCodes = new List<string>() { orderCode.Substring(0, length) };
        }
    }
}
