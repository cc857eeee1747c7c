/*
 * Adds a nested three-way enum to the static partial class CurrentData that labels a custom folder
 * as allowed, blocked or not yet decided.
 */
using CyberLock.MessageBoxes;
using CyberLock.Misc;
using CyberLock.Misc.AccessControllers;
using CyberLock.Misc.WindowUtils;
using CyberLock.Pages._4__BlockedProcesses;
using CyberLock.Services;
using CyberLock.Services._1__API.Requests;
using CyberLock.Services._1__API.Responses;
using CyberLock.Services._2__WebServer;
using CyberLock.Services._2__WebServer.Connections;
using CyberLock.Services._3__Database;
using log4net;
using Microsoft_Extensions_DependencyInjection;
using Microsoft_Extensions_Logging;
using MistyWindows.Processes;
using Newtonsoft.Json;
using Settings_Lib;
using System.Collections.Concurrent;
using System.Data.SQLite;
using System.IO.MemoryMappedFiles;
using System.Management;
using System.Net.Http;
using System.Net.NetworkInformation;
using System.Net.Sockets;
using System.ServiceModel;
using System.ServiceProcess;
using System.Windows.Forms;
using CyberLock.Misc.Detectors;
using static MistyWindows.Misty;
using CyberLock.Misc.CustomFoldersSpace;
using CyberLock.Services._5__Scans;
using CyberLock.Misc.Detector;



namespace CyberLock
{
    internal static partial class CurrentData
    {

        /// <summary>
        /// Unknown is the first member, so it has the value 0 and is what
        /// default(CustomFolderDecision) or an unassigned field of this type holds.
        /// </summary>
        internal enum CustomFolderDecision
        {
            /// <summary>
            /// These members are numbered 0, 1 and 2 in this order, so inserting or reordering them
            /// changes the number behind any value cast to int.
            /// </summary>
            Unknown, Allow, Block
        }



    }
}
