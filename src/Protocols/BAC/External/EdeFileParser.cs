/*
 * Reads a BACnet EDE workbook with ClosedXML, using the worksheet named EDE and its rows from 9
 * onward. ImportDeviceFromEDE must run first: it creates the device and takes its instance and
 * name from the row typed as a device. ExtractObjectsFromEDEFile then keeps the rows of that
 * instance whose type the server side supports. Both methods catch every exception and report it
 * only as an error code.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ClosedXML.Excel;
using QuameTix.JalvirixUtils;

namespace QuameTix.Protocols.BAC.External
{
    public class EdeFileParser
    {
        /// <summary>
        /// Null until ImportDeviceFromEDE runs. Extracting before that throws inside the try and
        /// ends in IMPORT_OBJECT.
        /// </summary>
        private BACnetDevice _bacnetDevice;
        private List<EdeObject> _edeBacObjects;


        public BACnetDevice BacnetDevice { get { return _bacnetDevice; } }
        public List<EdeObject> EdeBacObjects { get { return _edeBacObjects; } }

        public EdeFileParser()
        {
            _edeBacObjects = new List<EdeObject>();
        }
            

        /// <summary>
        /// Extract device from EDE file data. Return false if error.
        /// </summary>
        /// <param name="fileName"></param>
        /// <param name="err"></param>
        /// <returns></returns>
        public bool ImportDeviceFromEDE(string fileName, out EdeFileParserError err)
        {
            try
            {
                _bacnetDevice = JalvirixBACnet.CreateDefaultDevice(null);
                var workbook = new XLWorkbook(fileName);
                var ws = workbook.Worksheet("EDE");

                var range = ws.RangeUsed();

                // Rows are counted within the used range, up to its row count. If several rows
                // carry the device type, the last one sets the device.
                for (var line = 9; line <= range.RowCount(); line++)
                {
                    if (GetTypeFromEDECell((range.Cell(line, 4).Value).ToString()) == BacnetType.BACNET_OBJECT_TYPE_BACNET_DEVICE)
                    {
                        // Column 2 holds the device instance and column 1 the name. A non-numeric
                        // instance throws and gives IMPORT_DEVICE.
                        _bacnetDevice.RecipientInstance = Convert.ToInt32(range.Row(line).Cell(2).Value);
                        _bacnetDevice.Name = (range.Row(line).Cell(1).Value).ToString();
                        _bacnetDevice.Index = 0;
                    }
                }

            }
            catch
            {
                err = EdeFileParserError.IMPORT_DEVICE;
                return false;
            }
            err = EdeFileParserError.OK;
            return true;
        }

        /// <summary>
        /// Execute EDE file to extract objects data. Return false if error.
        /// </summary>
        /// <param name="fileName"></param>
        /// <returns></returns>
        public bool ExtractObjectsFromEDEFile(string fileName, int deviceIndex, out EdeFileParserError err)
        {
            try
            {
                // The list is replaced at the start, so an exception partway through leaves the
                // objects added before it.
                _edeBacObjects = new List<EdeObject>();
                var workbook = new XLWorkbook(fileName);
                var ws = workbook.Worksheet("EDE");

                var range = ws.RangeUsed();

                for (var line = 9; line <= range.RowCount(); line++)
                {
                    int deviceinstance;
                    // Rows whose column 2 is not an integer, such as blank rows, are skipped
                    // rather than failing.
                    if (Int32.TryParse((ws.Row(line).Cell(2).Value).ToString(), out deviceinstance))
                    {
                        BacnetType type = GetTypeFromEDECell((ws.Row(line).Cell(4).Value).ToString());
                        
                        if (deviceinstance == _bacnetDevice.RecipientInstance && JalvirixBACnet.TypeSupportedBACnetServer(type))
                        {
                            var aux = new EdeObject();

                            // The name comes from column 3 and the instance from column 5. A
                            // non-numeric instance aborts the whole extract with IMPORT_OBJECT.
                            aux.Name = (range.Row(line).Cell(3).Value).ToString();
                            aux.Instance = Convert.ToInt32(ws.Row(line).Cell(5).Value);
                            aux.Type = type;
                            aux.DeviceIndex = deviceIndex;

                            _edeBacObjects.Add(aux);
                        }
                    }
                }

            }
            catch
            {
                err = EdeFileParserError.IMPORT_OBJECT;
                return false;
            }
            err = EdeFileParserError.OK;
            return true;
        }


        /// <summary>
        /// Convert EDE types (may be integer or Id/Type) to numeric values.
        /// </summary>
        /// <param name="cellValue"></param>
        /// <returns></returns>
        private BacnetType GetTypeFromEDECell(string cellValue)
        {
            int ret = 0;
            if (Int32.TryParse(cellValue, out ret))
            {
                return (BacnetType)ret;
            }
            else
            {
                // Text such as "8/Device" gives 8 from the part before the slash. Text without a
                // leading number leaves ret at 0, so type 0 is returned.
                string[] values = cellValue.Split('/');
                Int32.TryParse(values[0], out ret);
                return (BacnetType)ret;
            }
        }
    }
}
