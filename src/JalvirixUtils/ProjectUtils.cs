using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using QuameTix.Projects;

namespace QuameTix.JalvirixUtils
{
    /// <summary>
    /// The complete file a gateway keeps: the configuration (XBL, see JalvirixXBL), then, in the
    /// files of its USB drive, a header of HEADER_LENGTH bytes describing the project, then the
    /// zipped project file. A complete file sent over the connection has no header.
    /// </summary>
    public static class ProjectUtils
    {
        public const int HEADER_LENGTH = 362;

        private const int NAME_LENGTH = 64;
        private const int DESCRIPTION_LENGTH = 256;
        private const int VERSION_LENGTH = 16;
        private const int TIMESTAMP_LENGTH = 20;

        /// <summary>
        /// Size of the configuration's leading length element: tag, length and four bytes.
        /// </summary>
        private const int XBL_LENGTH_ELEMENT = 6;

        /// <summary>
        /// The header of the zipped project: its name (64 bytes) and description (256), the
        /// version of the program that wrote it (16) and when (20, "dd/MM/yyyy HH:mm:ss"), texts
        /// padded with zeros; then the internal and the external protocol (one byte each) and the
        /// length of the zip (four bytes, big-endian). 362 bytes in all.
        /// </summary>
        public static byte[] GenerateProjectZIPHeader(Project project, byte[] zippedProject)
        {
            List<byte> header = new List<byte>(HEADER_LENGTH);
            header.AddRange(XBLParser.ConvertStringToByteArrayFixLen(project.ProjectName, NAME_LENGTH - 1, NAME_LENGTH));
            header.AddRange(XBLParser.ConvertStringToByteArrayFixLen(project.ProjectDescription, DESCRIPTION_LENGTH - 1, DESCRIPTION_LENGTH));
            header.AddRange(XBLParser.ConvertStringToByteArrayFixLen(VersioningUtils.GetSWVersion(), VERSION_LENGTH - 1, VERSION_LENGTH));
            header.AddRange(XBLParser.ConvertStringToByteArrayFixLen(DateTime.Now.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture), TIMESTAMP_LENGTH - 1, TIMESTAMP_LENGTH));
            header.Add((byte)project._internalProtocol);
            header.Add((byte)project._externalProtocol);
            uint length = (uint)zippedProject.Length;
            header.AddRange(new[] { (byte)(length >> 24), (byte)(length >> 16), (byte)(length >> 8), (byte)length });
            return header.ToArray();
        }

        /// <summary>
        /// The configuration at the start of a complete file, as long as its leading length
        /// element says.
        /// </summary>
        public static byte[] ExtractXBLDataFromComplete(byte[] complete)
        {
            int length = GetXBLLength(complete);
            byte[] xbl = new byte[length];
            Buffer.BlockCopy(complete, 0, xbl, 0, length);
            return xbl;
        }

        /// <summary>
        /// The zipped project of a complete file: what follows the configuration and a header of
        /// headerLength bytes (0 when there is none).
        /// </summary>
        public static byte[] ExtractProjectData(byte[] complete, int headerLength)
        {
            int start = GetXBLLength(complete) + headerLength;
            if (start > complete.Length)
                throw new InvalidDataException("The file ends before its project");
            byte[] project = new byte[complete.Length - start];
            Buffer.BlockCopy(complete, start, project, 0, project.Length);
            return project;
        }

        /// <summary>
        /// Unzips the project into the temporary folder and gives its path. False, with the error
        /// logged, when the data is not a zipped project.
        /// </summary>
        public static bool SaveProjectFileData(byte[] zippedProject, ref string projectPath)
        {
            try
            {
                using (ZipArchive zip = new ZipArchive(new MemoryStream(zippedProject), ZipArchiveMode.Read))
                {
                    if (zip.Entries.Count == 0)
                        throw new InvalidDataException("The zipped project is empty");
                    ZipArchiveEntry entry = zip.Entries[0];
                    string path = Path.Combine(Path.GetTempPath(), Path.GetFileName(entry.FullName));
                    if (File.Exists(path))
                        File.Delete(path);
                    entry.ExtractToFile(path);
                    projectPath = path;
                }
                return true;
            }
            catch (Exception ex)
            {
                JalvirixLog.WriteError("Unable to save the project data", ex);
                return false;
            }
        }

        private static int GetXBLLength(byte[] complete)
        {
            if (complete == null || complete.Length < XBL_LENGTH_ELEMENT)
                throw new InvalidDataException("No configuration in the file");
            byte[] first = new byte[XBL_LENGTH_ELEMENT];
            Buffer.BlockCopy(complete, 0, first, 0, XBL_LENGTH_ELEMENT);
            List<XblElement> elements = XBLParser.parse(first);
            byte[] value = elements[0].rawContent;
            if (elements[0].tagId != JalvirixXBL.TAG_LENGTH || value.Length != 4)
                throw new InvalidDataException("The file does not start with a configuration");
            int length = (value[0] << 24) | (value[1] << 16) | (value[2] << 8) | value[3];
            if (length < XBL_LENGTH_ELEMENT || length > complete.Length)
                throw new InvalidDataException("The configuration is longer than the file");
            return length;
        }
    }
}
