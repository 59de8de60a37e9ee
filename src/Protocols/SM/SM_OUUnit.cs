/*
 * Holds an address and a communication-error index as public fields, with a copy constructor,
 * CopyFrom to overwrite this instance from another, and CopyTo to return a new instance with the
 * same two values.
 */
using System;
using System.Dynamic;

using System.Runtime.CompilerServices;
using QuameTix.Common.Models;

namespace QuameTix.Protocols.SM
{
	public class SM_OUUnit : IModel<SM_OUUnit>
    {
        public Int32 address;
        public Int32 idxCommErr;

        public SM_OUUnit(SM_OUUnit baseObject)
        {
            this.CopyFrom(baseObject);
        }

        public SM_OUUnit() { }

        public void CopyFrom(SM_OUUnit baseObject)
        {
            this.address = baseObject.address;
            this.idxCommErr = baseObject.idxCommErr;
        }

        public SM_OUUnit CopyTo()
        {
            SM_OUUnit temp = new SM_OUUnit();
            temp.idxCommErr = this.idxCommErr;
            temp.address = this.address;
            return temp;
        }
    }
}
