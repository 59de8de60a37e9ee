using QuameTix.Enums;
using QuameTix.Properties;
using QuameTix.Protocols;
using QuameTix.Protocols.ASCII;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.DALI;
using QuameTix.Protocols.FJ;
using QuameTix.Protocols.HS;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.LON;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MBUS;
using QuameTix.Protocols.MD;
using QuameTix.Protocols.ME;
using QuameTix.Protocols.PA;
using QuameTix.Protocols.PRT;
using QuameTix.Protocols.SM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace QuameTix
{
  public static partial class JalvirixConversion
  {
  }
}
