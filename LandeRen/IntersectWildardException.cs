/*
 * Exception that carries the command-line items whose wildcards intersect, exposed as a read-only
 * view.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CyberLock
{
    [Serializable]
    class IntersectWildardException : Exception
    {
        private List<CommandLineItem> _intersecWildcardCmds;

        /// <summary>
        /// Keeps the caller's list reference and does not copy it. No message is passed to the base
        /// Exception.
        /// </summary>
        internal IntersectWildardException(List<CommandLineItem> intersecWildcardCmds)
        {
            _intersecWildcardCmds = intersecWildcardCmds;
        }

        internal ReadOnlyCollection<CommandLineItem> IntersectWildardCmds
        {
            // AsReadOnly wraps the same list, so later changes to it are visible here. A null list
            // throws when this property is read.
            get { return _intersecWildcardCmds.AsReadOnly(); }
        }
    }
}
