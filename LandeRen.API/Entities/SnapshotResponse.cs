/*
 * Three counts returned for a snapshot: uploaded, new and removed processes.
 */
namespace LandeRen.API.Entities
{
    public class SnapshotResponse
    {
        public int Uploaded { get; set; }
        public int NewProcess { get; set; }
        public int RemovedProcesses { get; set; }
    }
}
