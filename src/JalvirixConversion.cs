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
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="meObject">The me object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(MeObject meObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = meObject.filterIDs;
      convObj.operationIDs = meObject.operationIDs;
      convObj.typeDescriptor = "";
      if (meObject.isStatus)
      {
        convObj.rwMode = ConvReadWrite.WRITE;
      }
      else
      {
        convObj.rwMode = ConvReadWrite.READ;
      }
      return convObj;
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="mdObject">The md object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(MdObject mdObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = mdObject.FilterIDs;
      convObj.operationIDs = mdObject.OperationIDs;
      convObj.typeDescriptor = "";
      if (mdObject.IsStatus)
      {
        convObj.rwMode = ConvReadWrite.WRITE;
      }
      else
      {
        convObj.rwMode = ConvReadWrite.READ;
      }
      return convObj;
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The me object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static MeObject ReplaceConversions(MeObject obj, ConversionObject convObj)
    {
      return (new MeObject(obj) { filterIDs = convObj.filterIDs, operationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The md object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static MdObject ReplaceConversions(MdObject obj, ConversionObject convObj)
    {
      // The MdObject passed in is changed and returned, not a copy of it.
      obj.FilterIDs = convObj.filterIDs;
      obj.OperationIDs = convObj.operationIDs;
      return obj;
    }
  }
}
