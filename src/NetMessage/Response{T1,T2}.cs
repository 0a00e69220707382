/*
 * Holds the two results of a reply, decoded by NetSerializers.
 */
using System;
using Lidgren.Network;

namespace Locus.NetMessage
{
    /// <summary>
    /// The answer to a request with two results.
    /// </summary>
    public class Response<T1, T2> : ResponseBase
    {
        public T1 Result1 { get; private set; }
        public T2 Result2 { get; private set; }

        internal override Type[] ResultTypes
        {
            // Result types in message order, newly allocated per call.
            get { return new Type[] { typeof(T1), typeof(T2) }; }
        }

        protected override void ReadResults(NetIncomingMessage msg)
        {
            // Result1 must be read before Result2, matching the sender's write order.
            Result1 = (T1)NetSerializers.Read(typeof(T1), msg);
            Result2 = (T2)NetSerializers.Read(typeof(T2), msg);
        }
    }
}
