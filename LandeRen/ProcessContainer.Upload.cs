namespace CyberLock
{
    // ProcessContainer members read by WhitelistCloudUtilities and declared in no built copy of the class.
    partial class ProcessContainer
    {
        internal bool WhitelistCloudFileType, FileSizeIsTooLargeToUpload;
    }
}
