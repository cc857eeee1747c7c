/*
 * Exception that keeps a driver or Win32 HRESULT in its own field and exposes it through HResult,
 * which hides the base property of that name. The value survives serialization under the key
 * DriverHResult, written in GetObjectData and read back by the protected constructor.
 */
using System;
using System.Security.Permissions;
using System.Runtime.Serialization;
namespace DriverTransport
{
    [Serializable]
    public class DriverCommunicationException : Exception, ISerializable
    {
        int _hresult;
        /// <summary>
        /// No message is passed, so the base class's default message is used.
        /// </summary>
        public DriverCommunicationException(int hresult)
        {
            _hresult = hresult;
        }
        public DriverCommunicationException(int hresult, string message)
            : base(message)
        {
            _hresult = hresult;
        }
        protected DriverCommunicationException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
            _hresult = info.GetInt32("DriverHResult");
        }

        public int HResult
        {
            get
            {
                return _hresult;
            }
        }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.SerializationFormatter)]
        public override void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            base.GetObjectData(info, context);
            info.AddValue("DriverHResult", _hresult); // Exception stores its own "HResult"
        }
    }
}
