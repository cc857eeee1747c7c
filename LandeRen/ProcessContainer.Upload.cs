namespace CyberLock
{
    // ProcessContainer members read by WhitelistCloudUtilities (004) and declared in no built copy of the class.
    partial class ProcessContainer
    {
        internal bool WhitelistCloudFileType, FileSizeIsTooLargeToUpload;
    }
}
