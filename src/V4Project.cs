namespace QuameTix
{
    /// <summary>
    /// A project of the former configuration tool found in a project folder: where it is, its
    /// protocols and the dates and tool version it was saved with.
    /// </summary>
    public class V4Project
    {
        public string folderPath;
        public string folderName;
        public string projectName;
        public string intV4Protocol;
        public string extV4Protocol;
        public string sentDate;
        public string modifiedDate;
        public string linkBoxVersion;
    }
}
