using QuameTix.Enums;
using QuameTix.Properties;
using QuameTix.Protocols.ASCII;
using QuameTix.Protocols.BAC;
using QuameTix.Protocols.DALI;
using FJObject = QuameTix.Protocols.FJ.FJObject;
using HsObject = QuameTix.Protocols.HS.HsObject;
using PAObject = QuameTix.Protocols.PA.PAObject;
using QuameTix.Protocols.KNX;
using QuameTix.Protocols.LON;
using QuameTix.Protocols.MB;
using QuameTix.Protocols.MBUS;
using MdObject = QuameTix.Protocols.MD.MdObject;
using MeObject = QuameTix.Protocols.ME.MeObject;
using QuameTix.Protocols.PRT;
using QuameTix.Protocols.SM;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
namespace QuameTix
{
  public static class JalvirixConversion
  {
    #region CONSTANTS
    private const string DIRECTION = "DIRECTION";
    private const string INDEXES = "INDEXES";
    #endregion

    #region INTERNAL MEHTODS
    /// <summary>
    /// Switches the conversion.
    /// </summary>
    /// <param name="conversion">The conversion.</param>
    /// <returns></returns>
    public static Conversion SwitchConversion(Conversion conversion)
    {
      var _returnConversion = new Conversion();
      _returnConversion.Type = conversion.Type;
      _returnConversion.IsLastConversion = conversion.IsLastConversion;
      // For a SCALE, the two pairs are swapped, (P1,P2) with (P3,P4), so the mapping runs in the
      // other direction. For example, 0..100 becomes 100..0 in parameter order.
      switch (conversion.Type)
      {
        case ConversionType.SCALE:
          _returnConversion.Param1 = conversion.Param3;
          _returnConversion.Param2 = conversion.Param4;
          _returnConversion.Param3 = conversion.Param1;
          _returnConversion.Param4 = conversion.Param2;
          break;
        case ConversionType.ARITH:
          _returnConversion.Param1 = conversion.Param1;
          _returnConversion.Param2 = conversion.Param2;
          _returnConversion.Param3 = conversion.Param3;
          //Fourth parameter is forced to 1.
          _returnConversion.Param4 = 1;
          break;
        case ConversionType.LUT_REMAP:
          _returnConversion.Param1 = conversion.Param1;
          //Second parameter gets the value 8 set.
          _returnConversion.Param2 = ((int)conversion.Param2 | 8);
          _returnConversion.Param3 = conversion.Param3;
          _returnConversion.Param4 = conversion.Param4;
          break;
        default:
          _returnConversion.Param1 = conversion.Param1;
          _returnConversion.Param2 = conversion.Param2;
          _returnConversion.Param3 = conversion.Param3;
          _returnConversion.Param4 = conversion.Param4;
          break;
      }
      return _returnConversion;
    }

    /// <summary>
    /// Checks the this conversion equal.
    /// </summary>
    /// <param name="activeConversion">The active conversion.</param>
    /// <param name="objectConversion">The object conversion.</param>
    /// <returns></returns>
    public static bool CheckThisConversionEqual(Conversion activeConversion, Conversion objectConversion)
    {
      if (activeConversion.Type != objectConversion.Type) return false;
      if (activeConversion.Param1 != objectConversion.Param1) return false;
      if (activeConversion.Param2 != objectConversion.Param2) return false;
      if (activeConversion.Param3 != objectConversion.Param3) return false;
      if (activeConversion.Param4 != objectConversion.Param4) return false;
      // IsLastConversion counts as part of equality, so the same step compares unequal in the
      // middle of a chain and at its end.
      if (activeConversion.IsLastConversion != objectConversion.IsLastConversion) return false;
      return true;
    }
    /// <summary>
    /// Checks the this conversion equal.
    /// </summary>
    /// <param name="activeConversion">The active conversion.</param>
    /// <param name="objectConversion">The object conversion.</param>
    /// <param name="isLastConversion">if set to <c>true</c> [is last conversion].</param>
    /// <returns></returns>
    public static bool CheckThisConversionEqual(Conversion activeConversion, Conversion objectConversion,bool isLastConversion)
    {
      if (activeConversion.Type != objectConversion.Type) return false;
      if (activeConversion.Param1 != objectConversion.Param1) return false;
      if (activeConversion.Param2 != objectConversion.Param2) return false;
      if (activeConversion.Param3 != objectConversion.Param3) return false;
      if (activeConversion.Param4 != objectConversion.Param4) return false;
      // This overload compares against the given flag instead of objectConversion's flag.
      if (activeConversion.IsLastConversion != isLastConversion) return false;
      return true;
    }
    /// <summary>
    /// Creates the conversion.
    /// </summary>
    /// <param name="conversion">The conversion.</param>
    /// <param name="isInverted">if set to <c>true</c> [is inverted].</param>
    /// <param name="isLastConversion">if set to <c>true</c> [is last conversion].</param>
    /// <returns></returns>
    public static Conversion CreateConversion(Conversion conversion, bool isInverted,bool isLastConversion)
    {
      var _returnConversion = new Conversion();
      // The non-inverted path copies all parameters as they are and only replaces
      // IsLastConversion.
      if (!isInverted)
      {
        _returnConversion.Type = conversion.Type;
        _returnConversion.Param1 = conversion.Param1;
        _returnConversion.Param2 = conversion.Param2;
        _returnConversion.Param3 = conversion.Param3;
        _returnConversion.Param4 = conversion.Param4;
        _returnConversion.IsLastConversion = isLastConversion;
      }
      else
      {
        _returnConversion.Type = conversion.Type;
        _returnConversion.IsLastConversion = isLastConversion;
        switch (conversion.Type)
        {
          case ConversionType.SCALE:
            _returnConversion.Param1 = conversion.Param3;
            _returnConversion.Param2 = conversion.Param4;
            _returnConversion.Param3 = conversion.Param1;
            _returnConversion.Param4 = conversion.Param2;
            break;
          case ConversionType.ARITH:
            _returnConversion.Param1 = conversion.Param1;
            _returnConversion.Param2 = conversion.Param2;
            _returnConversion.Param3 = conversion.Param3;
            //Fourth parameter is forced to 1.
            _returnConversion.Param4 = 1;
            break;
          case ConversionType.LUT_REMAP:
            _returnConversion.Param1 = conversion.Param1;
            //Second parameter gets the value 8 set.
            _returnConversion.Param2 = ((int)conversion.Param2 | 8);
            _returnConversion.Param3 = conversion.Param3;
            _returnConversion.Param4 = 1;
            break;
          default:
            _returnConversion.Param1 = conversion.Param1;
            _returnConversion.Param2 = conversion.Param2;
            _returnConversion.Param3 = conversion.Param3;
            _returnConversion.Param4 = conversion.Param4;
            break;
        }
      }
      return _returnConversion;
    }
    /// <summary>
    /// Creates the conversion.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="type">Type of the conversion.</param>
    /// <param name="param1">The param1.</param>
    /// <param name="param2">The param2.</param>
    /// <param name="param3">The param3.</param>
    /// <param name="param4">The param4.</param>
    /// <returns></returns>
    public static Conversion CreateConversion(int id, ConversionType type, float param1, float param2, float param3, float param4)
    {
      return (new Conversion { Index = id, Type = type, Param1 = param1, Param2 = param2, Param3 = param3, Param4 = param4 });
    }
    /// <summary>
    /// Creates the remapping.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="elementsCount">The elements count.</param>
    /// <param name="defInput">The definition input.</param>
    /// <param name="invDef">The inv definition.</param>
    /// <param name="inputVals">The input vals.</param>
    /// <param name="outVals">The out vals.</param>
    /// <returns></returns>
    public static RemapLut CreateRemapping(int id, int elementsCount, float defInput, float invDef, float[] inputVals, float[] outVals)
    {
      // The arrays are copied into new lists, so later changes to the caller's arrays do not reach
      // the table.
      return (new RemapLut { index = id, numberOfElements = elementsCount, defaultInput = defInput, invDefault = invDef, inputValues = new List<float>(inputVals), outputValues = new List<float>(outVals) });
    }
    /// <summary>
    /// Creates the remapping.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <param name="elementsCount">The elements count.</param>
    /// <param name="defInput">The definition input.</param>
    /// <param name="invDef">The inv definition.</param>
    /// <param name="startInp">The start inp.</param>
    /// <param name="startOutp">The start outp.</param>
    /// <returns></returns>
    public static RemapLut CreateRemapping(int id, int elementsCount, float defInput, float invDef, int startInp, int startOutp)
    {
      // This builds consecutive integer tables. For example, startInp=3, startOutp=10,
      // elementsCount=3 gives inputs [3,4,5] and outputs [10,11,12]. A negative count makes
      // Enumerable.Range throw.
      return (new RemapLut
      {
        index = id,
        numberOfElements = elementsCount,
        defaultInput = defInput,
        invDefault = invDef,
        inputValues = Enumerable.Range(startInp, elementsCount).ToList().Select(i => (float)i).ToList(),
        outputValues = Enumerable.Range(startOutp, elementsCount).ToList().Select(i => (float)i).ToList()
      });
    }
    /// <summary>
    /// Creates the conversion list.
    /// Fills entry list with new ids.
    /// Returns the index of the active Conversion list.
    /// Returns 255 if is not filters and not operations.
    /// </summary>
    /// <param name="filterIDs">The filter i ds.</param>
    /// <param name="operationIDs">The operation i ds.</param>
    /// <param name="mFilters">The m filters.</param>
    /// <param name="mOperations">The m operations.</param>
    /// <param name="activeConversions">The active conversions.</param>
    /// <returns></returns>
    public static int CreateConversionList(List<ConversionId> filterIDs, List<ConversionId> operationIDs, 
      List<Conversion> mFilters, List<Conversion> mOperations, List<Conversion> activeConversions)
    {
      //conversionList
      List<Conversion> _conversionList = new List<Conversion>();
      bool found = false;
      int index = -1;

      // The shared chain is built in the order: non-inverted filters, then all operations in list
      // order, then inverted filters. Changing this order changes the chain that is looked up and
      // shared in activeConversions.
      if (filterIDs.Count > 0)
      {
        foreach (ConversionId convID in filterIDs)
        {
          //Not inverted filters go first.
          if (!convID.IsInverted)
          {
            _conversionList.Add(new Conversion(mFilters[(int)convID.ConversionIndex]));
          }
        }
      }
      //Operations are in order. 
      foreach (ConversionId convID in operationIDs)
      {
        // Operations go through CreateConversion so that an inverted one gets its parameters
        // rewritten. Filters are copied unchanged even when they are inverted, because their
        // inversion only decides where they sit in the chain.
        _conversionList.Add(CreateConversion(mOperations[(int)convID.ConversionIndex],convID.IsInverted,false));
      }
      if (filterIDs.Count > 0)
      {
        foreach (ConversionId convID in filterIDs)
        {
          //Inverted filters go last.
          if (convID.IsInverted)
          {
            _conversionList.Add(new Conversion(mFilters[(int)convID.ConversionIndex]));
          }
        }
      }
      // Only the final step is flagged IsLastConversion. The flag is part of the equality check,
      // so a chain can only match a stored run of the same length that ends in the same place.
      if (_conversionList.Count > 0)
      {
        //Last conversion step.
        var _assignedConv = _conversionList[_conversionList.Count - 1];
        _assignedConv.IsLastConversion = true;
        _conversionList[_conversionList.Count - 1] = _assignedConv;

        //This code compares the same operations in different positions to save memory.
        for (int indX = 0; indX < activeConversions.Count; indX++)
        {
          if (JalvirixConversion.CheckThisConversionEqual(activeConversions[indX], _conversionList[0]))
          {
            found = true;

            // For a one-step chain this loop does not run, so the match on the first step alone
            // decides the result.
            for (int temp = 1; temp < _conversionList.Count; temp++)
            {
              // The bounds check stops a match that would run past the end of the list from
              // counting as found.
              if (activeConversions.Count > indX + temp && JalvirixConversion.CheckThisConversionEqual(activeConversions[indX + temp], _conversionList[temp]))
              {
                found = true;
              }
              else
              {
                found = false;
                break;
              }
            }
          }
          if (found)
          {
            index = indX;
            break;
          }
        }
        //If is the first time, Conversion list will be saved on Active conversions list.
        if (index == -1)
        {
          index = activeConversions.Count;
          for (int i = 0; i < _conversionList.Count; i++) {
            activeConversions.Add((CreateConversion(_conversionList[i],false, _conversionList.Count - 1 == i)));
          }
        }
      }
      else
      {
        // 255 means "no conversions", so callers must treat it as a sentinel and not as an index.
        // CreateStringFromConversions skips it for the same reason.
        index = 255;
      }
      return index;
    }
    /// <summary>
    /// Parses the conversion ids.
    /// </summary>
    /// <param name="innerText">The inner text.</param>
    /// <returns></returns>
    public static List<ConversionId> ParseConversionIDs(string innerText)
    {
      List<ConversionId> conversionIDs = new List<ConversionId>();

      if (innerText == string.Empty || innerText == "")
        return conversionIDs;

      // The expected format is "index,flag;index,flag", for example "4,1;2,0", where flag 1 means
      // inverted. A pair without a comma, or a trailing ';', causes an exception from indexing or
      // from Convert.
      var conversionIDsSplit = innerText.Split(';');

      foreach (var cIdsSplit in conversionIDsSplit)
      {
        ConversionId conversionId = new ConversionId();
        conversionId.ConversionIndex = Convert.ToInt16(cIdsSplit.Split(',')[0]);
        conversionId.IsInverted = Convert.ToInt16(cIdsSplit.Split(',')[1]) == 1 ? true : false;
        conversionIDs.Add(conversionId);
      }

      return conversionIDs;
    }
    /// <summary>
    /// Conversions the contained.
    /// </summary>
    /// <param name="conv">The conv.</param>
    /// <param name="conversionList">The conversion list.</param>
    /// <param name="conversionIndex">Index of the conversion.</param>
    /// <returns></returns>
    internal static bool ConversionContained(Conversion conv, List<Conversion> conversionList, out int conversionIndex)
    {
      conversionIndex = -1;
      for (int i = 0; i < conversionList.Count; i++)
      {
        if (CheckThisConversionEqual(conv, conversionList[i]))
        {
          conversionIndex = i;
          return true;
        }
      }
      return false;
    }
    /// <summary>
    /// Adds the conversion if not contained.
    /// </summary>
    /// <param name="conversion">The conversion.</param>
    /// <param name="conversionList">The conversion list.</param>
    /// <param name="conversionIndex">Index of the conversion.</param>
    /// <param name="description">The description.</param>
    internal static void AddConversionIfNotContained(Conversion conversion, List<Conversion> conversionList, out int conversionIndex, string description = "")
    {
      conversionIndex = -1;
      // The description is set only when a new entry is added. A matching existing entry keeps its
      // own description, and its index is returned.
      if (!ConversionContained(conversion, conversionList, out conversionIndex))
      {
        conversionIndex = conversionList.Count;
        // The description gets the list position as a suffix, for example "Op" plus 3 gives "Op3".
        conversionList.Add(new Conversion(conversion) { Description = description + conversionIndex.ToString() });
      }
    }
    /// <summary>
    /// Gets the type descriptor.
    /// </summary>
    /// <param name="_intProtocol">The int protocol.</param>
    /// <returns></returns>
    internal static string GetTypeDescriptor(Internal_Protocol _intProtocol)
    {
      switch (_intProtocol)
      {
        case Internal_Protocol.BACNET:
          return "BACnet Object Type:";
        case Internal_Protocol.KNX:
          return "KNX Object Type:";
        case Internal_Protocol.KNX_HVAC:
          return "KNX Object Type:";
        case Internal_Protocol.ASCII:
          return "ASCII Object Type:";
        case Internal_Protocol.MBS:
          return "MBS Object Type:";
        case Internal_Protocol.NOT_DEFINED:
          return "";
      }
      return "";
    }
    /// <summary>
    /// Gets the type descriptor.
    /// </summary>
    /// <param name="_extProtocol">The ext protocol.</param>
    /// <returns></returns>
    internal static string GetTypeDescriptor(External_Protocol _extProtocol)
    {
      switch (_extProtocol)
      {
        case External_Protocol.BACNET:
          return "BACnet Object Type:";
        case External_Protocol.KNX:
          return "KNX Object Type:";
        case External_Protocol.MBM:
          return "Modbus register Type:";
        case External_Protocol.DALI:
          return "DALI Object Type:";
        case External_Protocol.FUJITSU:
          return "Fujitsu Object Type:";
        case External_Protocol.HISENSE:
          return "Hisense Object Type:";
        case External_Protocol.HITACHI:
          return "Hitachi Object Type:";
        case External_Protocol.MBUS:
          return "M-BUS Object Type:";
        case External_Protocol.ME:
          return "Mitsubishi Object Type:";
        case External_Protocol.PROFINET:
          return "Profinet Object Type:";
        case External_Protocol.SM:
          return "Samsung Object Type:";
        case External_Protocol.LON:
          return "LON Object Type:";
        case External_Protocol.PA:
          return "PA Object Type:";
        case External_Protocol.MBSROUTER:
          return "Modbus register Type:";
        case External_Protocol.MD:
          return "MD Object Type:";
        case External_Protocol.NOT_DEFINED:
          return "";
      }
      return "";
    }
    /// <summary>
    /// Gets the type by GUI value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    internal static int GetTypeByString(string value)
    {
      switch (value)
      {
        case "FILTER":
          return (int)ConversionType.FILTER;
        case "SCALE":
          return (int)ConversionType.SCALE;
        case "ARITH":
          return (int)ConversionType.ARITH;
        case "LOGICAL":
          return (int)ConversionType.LOGICAL;
         case "LUT_REMAP":
          return (int)ConversionType.LUT_REMAP;
      }
      return -1;
    }
    /// <summary>
    /// Gets the column headers.
    /// </summary>
    /// <value>
    /// The column headers.
    /// </value>
    internal static IEnumerable<DataGridViewColumn> GetColumnHeaders()
    {
      List<DataGridViewColumn> columns = new List<DataGridViewColumn>();
      DataGridViewCell cell = new DataGridViewTextBoxCell();

      DataGridViewColumn column = new DataGridViewColumn();
      column.Name = Resources.column_conversionsCode;
      column.ReadOnly = true;
      column.Width = 100;
      column.SortMode = DataGridViewColumnSortMode.Automatic;
      column.Visible = false;
      column.CellTemplate = cell;
      column.ToolTipText = Resources.column_conversionCodeTooltip;
      columns.Add(column);

      DataGridViewTextButtonColumn textButtonCell = new DataGridViewTextButtonColumn();
      textButtonCell.Name = Resources.column_conversions;
      textButtonCell.ReadOnly = false;
      textButtonCell.Width = 80;
      textButtonCell.SortMode = DataGridViewColumnSortMode.Automatic;
      textButtonCell.Visible = false;
      textButtonCell.CellTemplate = cell;
      textButtonCell.ToolTipText = Resources.column_conversionTooltip;
      columns.Add(textButtonCell);

      return columns;
    }
    /// <summary>
    /// Creates the default filter.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <returns></returns>
    internal static Conversion CreateDefaultFilter(int id)
    {
      // The default filter has parameters 0, 3, 0, 100, and its description comes from the id, for
      // example "Filter_5".
      var _newFilter = new Conversion();
      _newFilter.Type = ConversionType.FILTER;
      _newFilter.Index = id;
      _newFilter.Description = "Filter_" + _newFilter.Index.ToString();
      _newFilter.Param1 = 0;
      _newFilter.Param2 = 3;
      _newFilter.Param3 = 0;
      _newFilter.Param4 = 100;
      return _newFilter;
    }
    /// <summary>
    /// Creates the default operation.
    /// </summary>
    /// <param name="id">The identifier.</param>
    /// <returns></returns>
    internal static Conversion CreateDefaultOperation(int id)
    {
      var _newOperation = new Conversion();
      _newOperation.Type = ConversionType.SCALE;
      _newOperation.Index = id;
      _newOperation.Description = "Operation_" + _newOperation.Index.ToString();
      _newOperation.Param1 = 0;
      _newOperation.Param2 = 3;
      _newOperation.Param3 = 0;
      _newOperation.Param4 = 100;
      return _newOperation;
    }
    /// <summary>
    /// Creates the string from conversions.
    /// </summary>
    /// <param name="intFilters">The int filters.</param>
    /// <param name="intOperations">The int operations.</param>
    /// <param name="extFilters">The ext filters.</param>
    /// <param name="extOperations">The ext operations.</param>
    /// <param name="mapIndex">Index of the map.</param>
    /// <returns></returns>
    public static string CreateStringFromConversions(List<ConversionId> intFilters, List<ConversionId> intOperations
      , List<ConversionId> extFilters, List<ConversionId> extOperations, int mapIndex = -1)
    {
      string _intConv = "{0};{1};{2};{3}", _extConv = "{0};{1};{2};{3}";
      string _return = "";
      string _value1 = "-", _value2 = "-", _value3 = "-", _value4 = "-";
      string _mapIndex = "";
      // Both -1 and 255 mean "no map index". CreateConversionList returns 255 when there are no
      // conversions, so that value must never be written into the string.
      if (mapIndex != -1 && mapIndex != 255)
      {
        _mapIndex = mapIndex.ToString() + ";";
      }

      GetFilters(ref _value1, ref _value4, intFilters);

      GetOperations(ref _value2, ref _value3, intOperations);

      _intConv = string.Format(_intConv, _value1, _value2, _value3, _value4);

      _value1 = "-";
      _value2 = "-";
      _value3 = "-";
      _value4 = "-";

      GetFilters(ref _value1, ref _value4, extFilters);

      GetOperations(ref _value2, ref _value3, extOperations);

      //inverted values, first operation is the last to execute
      _extConv = string.Format(_extConv, _value4, _value3, _value2, _value1);

      // The plain "-" is returned only when both sides are empty and there is no map index. A map
      // index alone still produces a full DIRECTION/INDEXES string.
      if (_intConv == "-;-;-;-" && _extConv == "-;-;-;-" &&  _mapIndex =="")
      {
        _return = "-";
      }
      else if(_intConv == "-;-;-;-")
      {
          _return = GetStringConversion("<", _mapIndex,_extConv);
      }
      else if (_extConv == "-;-;-;-")
      {
        _return = GetStringConversion(">", _mapIndex, _intConv);
      }
      else
      {
        // Only the internal slots are written when both sides are present. The direction marker
        // tells the parser how to set the inversion of the external ids, whether it is ">/<" (some
        // internal operation is not inverted) or "</>".
        if (intOperations.Count > 0)
        {
          if (intOperations.Where(x => !x.IsInverted).Any())
          {
            //Bidirectional
            _return = GetStringConversion(">/<", _mapIndex, _intConv);
          }
          else
            _return = GetStringConversion("</>", _mapIndex, _intConv);
        }
        else
          _return = GetStringConversion("</>", _mapIndex, _intConv);
      }
      return _return;
    }
    /// <summary>
    /// Gets the string conversion.
    /// </summary>
    /// <param name="directionValue">The direction value.</param>
    /// <param name="mapIndex">Index of the map.</param>
    /// <param name="conversionValue">The conversion value.</param>
    /// <returns></returns>
    private static string GetStringConversion(string directionValue, string mapIndex, string conversionValue)
    {
      return String.Format("{0}[{1}]:{2}[{3}{4}]",
        DIRECTION,
        directionValue,
        INDEXES,
        mapIndex,
        conversionValue);
    }
    /// <summary>
    /// Gets the operations.
    /// </summary>
    /// <param name="operation1">The operation1.</param>
    /// <param name="operation2">The operation2.</param>
    /// <param name="operations">The operations.</param>
    private static void GetOperations(ref string operation1, ref string operation2, List<ConversionId> operations)
    {
      if (operations.Count > 0)
      {
        if (operations.Count > 1)
        {
          // Only the first two operations are written. Any more are not shown in the string.
          operation1 = operations[0].ConversionIndex.ToString();
          operation2 = operations[1].ConversionIndex.ToString();
        }
        else
        {
          operation1 = operations[0].ConversionIndex.ToString();
        }
      }
    }
    /// <summary>
    /// Gets the filters.
    /// </summary>
    /// <param name="filter1">The filter1.</param>
    /// <param name="filter2">The filter2.</param>
    /// <param name="filters">The filters.</param>
    private static void GetFilters(ref string filter1, ref string filter2, List<ConversionId> filters)
    {
      if (filters.Count > 0)
      {
        if (filters.Count > 1)
        {
          // With two or more filters, the first goes to the leading slot and the second to the
          // trailing slot, whatever their inversion. Any filters after the second are dropped from
          // the string.
          filter1 = filters[0].ConversionIndex.ToString();
          filter2 = filters[1].ConversionIndex.ToString();
        }
        else
        {
          // A single filter is placed by its inversion. An inverted filter goes to the trailing
          // slot, matching CreateConversionList, which runs inverted filters after the operations.
          if (filters[0].IsInverted)
          {
            filter2 = filters[0].ConversionIndex.ToString();
          }
          else
          {
            filter1 = filters[0].ConversionIndex.ToString();
          }
        }
      }
    }
    /// <summary>
    /// Converts the string to conversion.
    /// </summary>
    /// <param name="isInternal">if set to <c>true</c> [is internal].</param>
    /// <param name="isFilter">if set to <c>true</c> [is filter].</param>
    /// <param name="valueRow">The value row.</param>
    /// <returns></returns>
    public static List<ConversionId> ConvertStringToConversion(bool isInternal,bool isFilter,string valueRow)
    {
      var _conversions = new List<ConversionId>();
      int _addIndex = 0;
      try
      {
        string[] _cellValues = new string[5];
        //First value is direction
        if (string.IsNullOrEmpty(valueRow) || valueRow == "-")
        {
          return _conversions;
        }

        // The text after the first ':' is stripped of the INDEXES tag and brackets, then split on
        // ';'. "DIRECTION[>]:INDEXES[2;-;5;-;1]" gives five cells, where the first is a map index
        // and the last four are filter, operation, operation, filter.
        _cellValues = GetValuesFromConversionString(valueRow.Split(':')[1]).Split(';');

        // A fifth cell means a map index comes first, so every slot position below is shifted by
        // one. With four cells the offset stays at zero.
        if (_cellValues.Count() > 4)
        {
          _addIndex++;
        }

        DirectionType _activeDirection = GetDirectionByString(valueRow.Split(':')[0]);

        if (isInternal)
        {
          //[>/<] BIDIRECTIONAL conversion
          //[</>] BIDIRECTIONAL INV conversion
          if (_activeDirection == DirectionType.BIDIRECTIONAL
            || _activeDirection == DirectionType.BIDIRECTIONAL_INV
            || _activeDirection == 0)
          {
            //Filters are conv[0],conv[3], both not inverted.
            if (isFilter)
            {
              _conversions = GetIdConversion(_cellValues[_addIndex], _cellValues[_addIndex + 3], true, false);
            }
            else
            {
              // The operations read on the internal side come from slots 1 and 2. They are marked
              // inverted only for "</>", which matches how CreateStringFromConversions picks "</>"
              // when no internal operation is non-inverted.
              _conversions = GetIdConversion(_cellValues[_addIndex + 1], _cellValues[_addIndex + 2],
                false, _activeDirection == DirectionType.BIDIRECTIONAL_INV ? true : false);
            }
          }
        }

        //Client to server is external to internal conv for an external protocol.
        if (!isInternal)
        {
          //[>/<] BIDIRECTIONAL conversion
          //[</>] BIDIRECTIONAL INV conversion
          //[<] External to INT
          if (_activeDirection == DirectionType.BIDIRECTIONAL
            || _activeDirection == DirectionType.BIDIRECTIONAL_INV
            || _activeDirection == DirectionType.EXT_TO_INT)
          {
            if (isFilter)
            {
              //Filters are conv[3],conv[0].
              _conversions = GetIdConversion(_cellValues[_addIndex + 3], _cellValues[_addIndex], true, false);
            }
            else
            {
              // The external operations are read as slot 2 and then slot 1, again because they
              // were written reversed. They are marked inverted for ">/<", the opposite of the
              // internal branch above.
              _conversions = GetIdConversion(_cellValues[_addIndex + 2], _cellValues[_addIndex + 1], false,
                _activeDirection == DirectionType.BIDIRECTIONAL ? true : false);
            }
          }
        }
        return _conversions;
      }
      catch (Exception ex)
      {
        // Any parse failure is logged, and the ids collected so far are returned instead of
        // throwing an exception.
        JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, valueRow), ex);
        return _conversions;
      }
    }
    /// <summary>
    /// Converts the string to map index.
    /// </summary>
    /// <param name="valueRow">The value row.</param>
    /// <returns></returns>
    public static int ConvertStringToMapIndex(string valueRow)
    {
      try
      {
        string[] _cellValues = new string[5];
        int _mapIndex;
        //First value is direction
        if (string.IsNullOrEmpty(valueRow)|| valueRow == "-")
        {
          return -1;
        }

        _cellValues = GetValuesFromConversionString(valueRow.Split(':')[1]).Split(';');

        // A map index is present only when there are five cells. With four cells the string holds
        // conversion slots only.
        if (_cellValues.Count() < 5)
        {
          return -1;
        }

        // A "-" in the first of five cells fails TryParse and is logged as an error.
        // CheckThisConversionValue's regex does not allow "-" there.
        if(!Int32.TryParse(_cellValues[0], out _mapIndex))
        {
          JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, valueRow), 0);
          return -1;
        }
        return _mapIndex;
      }
      catch (Exception ex)
      {
        JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, valueRow), ex);
        return -1;
      }
    }
    /// <summary>
    /// Gets the type of the direction by string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    private static DirectionType GetDirectionByString(string value)
    {
      //value comes with format ">"
      value = GetValuesFromConversionString(value);
      switch (value)
      {
        case ">":
          return DirectionType.INT_TO_EXT;
        case "<":
          return DirectionType.EXT_TO_INT;
        case ">/<":
          return DirectionType.BIDIRECTIONAL;
        case "</>":
          return DirectionType.BIDIRECTIONAL_INV;
        default:
          // Unknown direction text falls back to INT_TO_EXT instead of failing.
          return DirectionType.INT_TO_EXT;
      }
    }
    /// <summary>
    /// Gets the values from conversion string.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <returns></returns>
    private static string GetValuesFromConversionString(string value)
    {
      // The tags and all brackets are removed, so "DIRECTION[>/<]" becomes ">/<" and
      // "INDEXES[1;-;2;-]" becomes "1;-;2;-".
      return value.Replace(INDEXES,"").Replace(DIRECTION, "").Replace("[", "").Replace("]", "");
    }
    /// <summary>
    /// Gets the conversion ids from two values.
    /// </summary>
    /// <param name="value1">The first value.</param>
    /// <param name="value2">The second value.</param>
    /// <param name="isFilter">if set to <c>true</c> [is filter].</param>
    /// <param name="isInverted">if set to <c>true</c> [is inverted].</param>
    /// <returns></returns>
    private static List<ConversionId> GetIdConversion(string value1,string value2, bool isFilter, bool isInverted)
    {
      var _return = new List<ConversionId>();
      short _convIndex;
      if (value1 != "-")
      {
        if (Int16.TryParse(value1, out _convIndex))
        {
          _return.Add(new ConversionId { ConversionIndex = _convIndex, IsInverted = isInverted });
        }
        else
        {
          JalvirixLog.WriteError(string.Format(Resources.error_parseConversionId, value1), 0);
        }
      }
      if (value2 != "-")
      {
        if (Int16.TryParse(value2, out _convIndex))
        {
          // On a filter, the second id is always marked inverted, so that CreateConversionList
          // places it after the operations. On an operation, this id is inverted only when
          // isInverted is set, the same as the first id.
          _return.Add(new ConversionId { ConversionIndex = Int16.Parse(value2), IsInverted = isFilter || isInverted ? true : false });
        }
        else
        {
          JalvirixLog.WriteError(string.Format(Resources.error_parseConversionId, value2), 0);
        }
      }
      return _return;
    }
    /// <summary>
    /// Checks the this conversion value.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="listMAPStates">The list mape states.</param>
    /// <returns></returns>
    public static RowValidation CheckThisConversionValue(string value, List<BACnetMAPState> listMAPStates)
    {
      string[] cellValues = new string[5];
      try
      {
        // The string must have the form DIRECTION[dir]:INDEXES[optional number;] followed by four
        // cells, each a number or "-", for example "DIRECTION[</>]:INDEXES[7;1;-;-;2]". The regex
        // only allows digits, so a number can still overflow Int32, which the TryParse loop below
        // catches.
        Regex regex = new Regex(@"^DIRECTION\[(<|>|</>|>/<)\]:INDEXES\[([0-9]+;){0,1}([0-9]+|-)(;([0-9]+|-)){3}\]$");
        if (string.IsNullOrEmpty(value) || value == "-")
        {
          return RowValidation.OK;
        }
        else if (!regex.IsMatch(value))
        {
          JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, value), 0);
          return RowValidation.ERROR_FORMAT;
        }
        cellValues = GetValuesFromConversionString(value.Split(':')[1]).Split(';');
        int numVal;
        foreach (var val in cellValues)
        {
          if (val != "-" && !Int32.TryParse(val, out numVal))
          {
            JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, val), 0);
            return RowValidation.ERROR_FORMAT;
          }
        }

        // A map index, the fifth leading cell, must match the index of an existing BACnetMAPState
        // entry. The regex has already made sure it is made of digits.
        if (cellValues.Count() > 4 && !CheckMapIndex(cellValues[0], listMAPStates))
        {
          return RowValidation.ERROR_FORMAT;
        }

        return RowValidation.OK;
      }
      catch (Exception ex)
      {
        JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, value), ex);
        return RowValidation.ERROR;
      }
    }
    /// <summary>
    /// Checks the index of the map.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="listMAPStates">The list mape states.</param>
    /// <returns></returns>
    private static bool CheckMapIndex(string value, List<BACnetMAPState> listMAPStates)
    {
      // Int32.Parse is used without a check because the callers have already passed the value
      // through the regex and TryParse.
      int valueInt = Int32.Parse(value);
      return listMAPStates.Exists(x => x.index == valueInt);
    }
    /// <summary>
    /// Checks the conversions table.
    /// </summary>
    /// <param name="value">The value.</param>
    /// <param name="listConversions">The list conversions.</param>
    /// <returns></returns>
    internal static RowValidation CheckConversionsTable(string value, List<Conversion> listConversions)
    {
      string[] cellValues = new string[5];
      int _addIndex = 0;
      try
      {
        Regex regex = new Regex(@"^DIRECTION\[(<|>|</>|>/<)\]:INDEXES\[([0-9]+;){0,1}([0-9]+|-)(;([0-9]+|-)){3}\]$");
        if (string.IsNullOrEmpty(value) || value == "-")
        {
          return RowValidation.OK;
        }
        else if (!regex.IsMatch(value))
        {
          JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, value), 0);
          return RowValidation.ERROR_FORMAT;
        }
        cellValues = GetValuesFromConversionString(value.Split(':')[1]).Split(';');
        int numVal;
        foreach (var val in cellValues)
        {
          if (val != "-" && !Int32.TryParse(val, out numVal))
          {
            JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, val), 0);
            return RowValidation.ERROR_FORMAT;
          }
        }

        if (cellValues.Count() > 4)
        {
          _addIndex++;
        }

        // Slots are checked by position after removing the map-index offset. Slots 1 and 2 must
        // point to an ARITH or SCALE conversion, and slots 0 and 3 must point to a FILTER, matched
        // by Conversion.Index.
        for (int i = _addIndex; i < 4+ _addIndex; i++)
        {
          if (cellValues[i] != "-")
          {
            // A LOGICAL or LUT_REMAP conversion in an operation slot is rejected here.
            if ((i - _addIndex) == 1 || (i - _addIndex) == 2)
            {
              //Arith.
              if (listConversions.Exists(x => x.Index == Int32.Parse(cellValues[i])
                      && (x.Type == ConversionType.ARITH || x.Type == ConversionType.SCALE)))
              {
                continue;
              }
              JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, value), 0);
              return RowValidation.ERROR;
            }
            else if ((i - _addIndex) == 0 || (i - _addIndex) == 3)
            {
              if (!listConversions.Exists(x => x.Index == Int32.Parse(cellValues[i])
                      && x.Type == ConversionType.FILTER))
              {
                JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, value), 0);
                return RowValidation.ERROR;
              }
            }
          }
        }
        return RowValidation.OK;
      }
      catch (Exception ex)
      {
        JalvirixLog.WriteError(string.Format(Resources.error_convertStringToConversion, value), ex);
        return RowValidation.ERROR;
      }
    }
    #endregion
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="mbusObject">The mbus object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(MbusObject mbusObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = mbusObject.FilterIDs;
      convObj.operationIDs = mbusObject.OperationIDs;
      convObj.typeDescriptor = "Measure (analog)";
      convObj.rwMode = ConvReadWrite.READ;
      return convObj;
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The mbus object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static MbusObject ReplaceConversions(MbusObject obj, ConversionObject convObj)
    {
      return (new MbusObject(obj) { FilterIDs = convObj.filterIDs, OperationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="smObject">The sm object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(SMObject smObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = smObject.filterIDs;
      convObj.operationIDs = smObject.operationIDs;
      convObj.typeDescriptor = "";
      if (smObject.isStatus)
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
    /// <param name="mbsObject">The MBS object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(MbsObject mbsObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = mbsObject.filterIDs;
      convObj.operationIDs = mbsObject.operationIDs;
      convObj.typeDescriptor = mbsObject.format.ToString();
      if (mbsObject.readWrite == MbsReadWrite.READ)
      {
        convObj.rwMode = ConvReadWrite.READ;
      }
      else if (mbsObject.readWrite == MbsReadWrite.TRIGGER)
      {
        convObj.rwMode = ConvReadWrite.WRITE;
      }
      else
      {
        convObj.rwMode = ConvReadWrite.READWRITE;
      }
      return convObj;
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="mbsObject">The MBS object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(MbsRouterObject mbsObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = mbsObject.filterIDs;
      convObj.operationIDs = mbsObject.operationIDs;
      convObj.typeDescriptor = "";
      convObj.rwMode = ConvReadWrite.READWRITE;
      return convObj;
    }

    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="mbmObject">The MBM object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(MbmObject mbmObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = mbmObject.filterIDs;
      convObj.operationIDs = mbmObject.operationIDs;
      convObj.typeDescriptor = mbmObject.format.ToString();
      convObj.rwMode = ConvReadWrite.READWRITE;
      return convObj;
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The sm object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static SMObject ReplaceConversions(SMObject obj, ConversionObject convObj)
    {
      return (new SMObject(obj) { filterIDs = convObj.filterIDs, operationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The MBS object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static MbsObject ReplaceConversions(MbsObject obj, ConversionObject convObj)
    {
      return (new MbsObject(obj) { filterIDs = convObj.filterIDs, operationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The MBS object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static MbsRouterObject ReplaceConversions(MbsRouterObject obj, ConversionObject convObj)
    {
      return (new MbsRouterObject(obj) { filterIDs = convObj.filterIDs, operationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The MBM object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static MbmObject ReplaceConversions(MbmObject obj, ConversionObject convObj)
    {
      return (new MbmObject(obj) { filterIDs = convObj.filterIDs, operationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="obj">The BACNet SRV object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(BACNetSrvObject obj)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = obj.FilterIDs;
      convObj.operationIDs = obj.OperationIDs;
      convObj.typeDescriptor = JalvirixBACnet.ParseBacTypeString(obj.TypeIndex);
      if (JalvirixBACnet.ObjectIsInput(obj))
      {
        convObj.rwMode = ConvReadWrite.READ;
      }
      else if (JalvirixBACnet.ObjectIsOutput(obj))
      {
        convObj.rwMode = ConvReadWrite.WRITE;
      }
      else
      {
        convObj.rwMode = ConvReadWrite.READWRITE;
      }
      return convObj;
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The BAC SRV object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <param name="mapIndex">Index of the map.</param>
    /// <returns></returns>
    internal static BACNetSrvObject ReplaceConversions(BACNetSrvObject obj, ConversionObject convObj, int mapIndex)
    {
      return (new BACNetSrvObject(obj) { FilterIDs = convObj.filterIDs, OperationIDs = convObj.operationIDs, MapIndex = mapIndex });
    }
  
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="knxObject">The kNX object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(KnxComObject knxObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = knxObject.FilterIDs;      
      convObj.operationIDs = knxObject.OperationIDs;
      convObj.typeDescriptor = JalvirixKnx.GetDPTDescriptionFromValue(knxObject.Dpt.Value);
      convObj.rwMode = ConvReadWrite.READWRITE;
      return convObj;
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="daliObject">The DALI object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(DaliObject daliObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = daliObject.FilterIDs;
      convObj.operationIDs = daliObject.OperationIDs;
      convObj.typeDescriptor = "";
      // For DALI and the similar status-based protocols below, a status object maps to WRITE and
      // any other object maps to READ.
      if (daliObject.IsStatus)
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
    /// <param name="obj">The kNX COM object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static KnxComObject ReplaceConversions(KnxComObject obj, ConversionObject convObj)
    {
      return (new KnxComObject(obj) { FilterIDs = convObj.filterIDs, OperationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The DALI object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static DaliObject ReplaceConversions(DaliObject obj,ConversionObject convObj)
    {
      return (new DaliObject(obj) { FilterIDs = convObj.filterIDs, OperationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="bacObject">The bacnet client object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(BACNetClientObject bacObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = bacObject.FilterIDs;
      convObj.operationIDs = bacObject.OperationIDs;
      convObj.typeDescriptor = JalvirixBACnet.ParseBacTypeString(bacObject.Type);
      if (JalvirixBACnet.ObjectIsInput(bacObject))
      {
        convObj.rwMode = ConvReadWrite.READ;
      }
      else if (JalvirixBACnet.ObjectIsOutput(bacObject))
      {
        convObj.rwMode = ConvReadWrite.WRITE;
      }
      else
      {
        convObj.rwMode = ConvReadWrite.READWRITE;
      }
      return convObj;
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The bacnet object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static BACNetClientObject ReplaceConversions(BACNetClientObject obj, ConversionObject convObj)
    {
      return (new BACNetClientObject(obj) { FilterIDs = convObj.filterIDs, OperationIDs = convObj.operationIDs });
    }
     /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="asciiOobj">The ASCII oobj.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(AsciiObject asciiOobj)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = asciiOobj.filterIDs;
      convObj.operationIDs = asciiOobj.operationIDs;
      convObj.typeDescriptor = JalvirixAscii.GetRWStringFromIndex(asciiOobj.rwMode);
      if (asciiOobj.rwMode == AsciiReadWrite.READ)
      {
        convObj.rwMode = ConvReadWrite.READ;
      }
      else if (asciiOobj.rwMode == AsciiReadWrite.WRITE)
      {
        convObj.rwMode = ConvReadWrite.WRITE;
      }
      else
      {
        convObj.rwMode = ConvReadWrite.READWRITE;
      }
      return convObj;
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="prtObject">The PRT object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(PrtObject prtObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = prtObject.filterIDs;
      convObj.operationIDs = prtObject.operationIDs;
      convObj.typeDescriptor = JalvirixAb.ConvertDataTypeToString(prtObject.dataType);
      if (prtObject.direction == PrtDirection.INPUT)
      {
        convObj.rwMode = ConvReadWrite.READ;
      }
      else
      {
        convObj.rwMode = ConvReadWrite.WRITE;
      }
      return convObj;
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="lonObject">The lon object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(LonObject lonObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = lonObject.filterIDs;
      convObj.operationIDs = lonObject.operationIDs;
      convObj.typeDescriptor = lonObject.rwMode.ToString();
      convObj.rwMode = ConvReadWrite.READWRITE;
      return convObj;
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static AsciiObject ReplaceConversions(AsciiObject obj, ConversionObject convObj)
    {
      return (new AsciiObject(obj) { filterIDs = convObj.filterIDs, operationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="obj">The PRT object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static PrtObject ReplaceConversions(PrtObject obj, ConversionObject convObj)
    {
      return (new PrtObject(obj) { filterIDs = convObj.filterIDs, operationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Replaces the conversions.
    /// </summary>
    /// <param name="lonObject">The lon object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static LonObject ReplaceConversions(LonObject lonObject, ConversionObject convObj)
    {
      return (new LonObject(lonObject) {  filterIDs = convObj.filterIDs, operationIDs = convObj.operationIDs });
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="fjObject">The fj object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(FJObject fjObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = fjObject.filterIDs;
      convObj.operationIDs = fjObject.operationIDs;
      convObj.typeDescriptor = "";
      if (fjObject.isStatus)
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
    /// <param name="obj">The fj object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static FJObject ReplaceConversions(FJObject obj, ConversionObject convObj)
    {
      // FJObject is changed in place instead of copied, unlike most of the overloads here. If it
      // is a reference type, the caller's object is changed too.
      FJObject tempObj = obj;
      tempObj.filterIDs = convObj.filterIDs;
      tempObj.operationIDs = convObj.operationIDs;
      return tempObj;
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="hsObject">The hs object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(HsObject hsObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = hsObject.filterIDs;
      convObj.operationIDs = hsObject.operationIDs;
      convObj.typeDescriptor = "";
      if (hsObject.isStatus)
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
    /// <param name="obj">The hs object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static HsObject ReplaceConversions(HsObject obj, ConversionObject convObj)
    {
      HsObject tempObj = obj;
      tempObj.filterIDs = convObj.filterIDs;
      tempObj.operationIDs = convObj.operationIDs;
      return tempObj;
    }
    /// <summary>
    /// Gets the conversion object.
    /// </summary>
    /// <param name="paObject">The pa object.</param>
    /// <returns></returns>
    public static ConversionObject GetConversionObject(PAObject paObject)
    {
      ConversionObject convObj = new ConversionObject();
      convObj.filterIDs = paObject.filterIDs;
      convObj.operationIDs = paObject.operationIDs;
      convObj.typeDescriptor = "";
      if (paObject.isStatus)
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
    /// <param name="obj">The pa object.</param>
    /// <param name="convObj">The conv object.</param>
    /// <returns></returns>
    internal static PAObject ReplaceConversions(PAObject obj, ConversionObject convObj)
    {
      return (new PAObject(obj) { filterIDs = convObj.filterIDs, operationIDs = convObj.operationIDs });
    }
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
