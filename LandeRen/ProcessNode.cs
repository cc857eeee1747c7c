/*
 * Links a process to its parent in a tree with creation and last-seen times. It renders the
 * ancestry, root first, as separator-joined PID, path or command-line text, and packs those
 * strings into an AttackChainItem. Each rendering walks the parent links again.
 */
using System;
using LandeRen.API.Utils;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CyberLock
{
    sealed class ProcessNode
    {
        internal string PID { get; private set; }
        internal string ProcessPath { get; private set; }
        internal string CommandLine { get; private set; }
        internal ProcessNode Parent { get; private set; }
        internal DateTime Created { get; private set; }
        internal DateTime LastSeen { get; private set; }

        /// <summary>
        /// Null strings become empty strings. Created and LastSeen start as the same local-clock
        /// time.
        /// </summary>
        internal ProcessNode(string _PID, string _ProcessPath, string _CommandLine, ProcessNode _Parent)
        {
            if (_PID == null)
                PID = string.Empty;
            else
                PID = _PID;

            if (_ProcessPath == null)
                ProcessPath = string.Empty;
            else
                ProcessPath = _ProcessPath;

            if (_CommandLine == null)
                CommandLine = string.Empty;
            else
                CommandLine = _CommandLine;

            Parent = _Parent;

            Created = DateTime.Now;
            LastSeen = Created;
        }

        /// <summary>
        /// Refreshes LastSeen only. Created stays fixed.
        /// </summary>
        internal void Touch()
        {
            LastSeen = DateTime.Now;
        }



        /// <summary>
        /// Walks Parent links from this node, collecting at most 100 nodes, which also ends a walk
        /// around a cycle. Reversing puts the most distant ancestor first and this node last.
        /// </summary>
        private List<ProcessNode> getLinkedNodeList()
        {
            List<ProcessNode> destNode = new List<ProcessNode>();
            ProcessNode tmpNode = this;

            for (int i = 0;
                 (tmpNode != null && i < 100);
                 i++)
            {
                destNode.Add(tmpNode);
                tmpNode = tmpNode.Parent;
            }

            destNode.Reverse();

            return destNode;
        }



        internal string GetChainPIDs(string arrows)
        {
            StringBuilder sb = new StringBuilder();

            foreach (ProcessNode item in getLinkedNodeList())
            {
                // The separator follows every item, including the last. For PIDs 4, 100 and 200
                // with " > ", the result is "4 > 100 > 200 > ".
                sb.Append(item.PID).Append(arrows);
            }

            return sb.ToString();
        }

        internal string GetChainPaths(string arrows)
        {
            StringBuilder sb = new StringBuilder();

            foreach (ProcessNode item in getLinkedNodeList())
            {
                sb.Append(item.ProcessPath).Append(arrows);
            }

            return sb.ToString();
        }

        internal string GetChainCommandLines(string arrows)
        {
            StringBuilder sb = new StringBuilder();

            foreach (ProcessNode item in getLinkedNodeList())
            {
                sb.Append(item.CommandLine).Append(arrows);
            }

            return sb.ToString();
        }

        /// <summary>
        /// Uses Created, not LastSeen, as the timestamp and NWOHelperD._Key as the action. It
        /// builds the three chain strings by walking the parent links three separate times.
        /// </summary>
        internal AttackChainItem ToAttackChainItem(string arrows)
        {
            return new AttackChainItem(this.Created, NonWordcharsObfuscatedHelper.NWOHelperD._Key,
                                        GetChainPIDs(arrows), GetChainPaths(arrows), GetChainCommandLines(arrows));
        }
    }
}
