using System;
using System.Collections;
using UnityEngine;
using Lidgren.Network;

namespace Locus.NetMessage
{
    /// <summary>
    /// The answer to one request (OPR). ReturnCode stays NotDone until the server answers; the server's own codes
    /// are 0 and up, 0 meaning success. A request sent while the link is down reads Disconnected and is sent again
    /// once the link is back (ClientPeer.SetRetryConnectGlue).
    /// </summary>
    public abstract class ResponseBase
    {
        protected ResponseBase()
        {
            ReturnCode = (sbyte)OPRErrorCode.NotDone;
        }

        public sbyte ReturnCode { get; internal set; }

        public bool IsSucceeded
        {
            get { return IsDone && ReturnCode == 0; }
        }

        internal bool IsDone { get; private set; }

        // the request, kept to be sent again
        internal int RequestId;
        internal string MethodName;
        internal object[] Args;

        internal abstract Type[] ResultTypes { get; }

        protected abstract void ReadResults(NetIncomingMessage msg);

        /// <summary>
        /// Waits until the answer comes or timeout seconds have passed (a negative timeout: no limit); without an
        /// answer by then, a request still NotDone reads TimeOut.
        /// </summary>
        public IEnumerator WaitUntilDone(float timeout = 20f)
        {
            float endTime = Time.realtimeSinceStartup + timeout;
            while (IsDone == false && (timeout < 0f || Time.realtimeSinceStartup < endTime))
            {
                yield return null;
            }
            if (IsDone == false && ReturnCode == (sbyte)OPRErrorCode.NotDone)
            {
                ReturnCode = (sbyte)OPRErrorCode.TimeOut;
            }
        }

        internal void Complete(sbyte returnCode, NetIncomingMessage msg)
        {
            ReturnCode = returnCode;
            ReadResults(msg);
            IsDone = true;
        }
    }
}
