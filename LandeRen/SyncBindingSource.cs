using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace CyberLock
{
    class SyncBindingSource : BindingSource
    {
        private SynchronizationContext coreSynchronizationContext;

        internal SyncBindingSource()
            : base()
        {
            this.coreSynchronizationContext = SynchronizationContext.Current;  // synchronizationcontext of the main UI/thread
        }

        protected override void OnListChanged(ListChangedEventArgs e)
        {
            if (this.coreSynchronizationContext != null)
            {
                this.coreSynchronizationContext.Send((object state) =>
                {
                    base.OnListChanged(e);  // executed in the UI thread
                    return;
                }
                , null);
            }
            else  // no synchronizationcontext->we should be running on the UI thread
            {
                base.OnListChanged(e);
            }
        }
    }
}
