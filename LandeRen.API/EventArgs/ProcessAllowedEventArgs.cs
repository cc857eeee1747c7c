/*
 * Passes a ProcessItem to event handlers; the item is fixed by this assembly's internal
 * constructor and cannot be replaced afterwards.
 */
using System;
using LandeRen.API.Entities;

namespace LandeRen.API.EventArgs
{
    public class ProcessAllowedEventArgs : System.EventArgs
    {
        private ProcessItem processItem;
        internal ProcessAllowedEventArgs(ProcessItem item)
        {
            this.ProcessItem = item;
        }
        public ProcessItem ProcessItem
        {
            get
            {
                return processItem;
            }

            private set
            {
                processItem = value;
            }
        }
    }
}
