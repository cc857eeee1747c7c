namespace CyberLock
{
    // ProcessContainer.runinsandbox: read by MicroPrompt's constructor, declared in no copy of the class.
    partial class ProcessContainer
    {
        internal bool runinsandbox;
    }
}
