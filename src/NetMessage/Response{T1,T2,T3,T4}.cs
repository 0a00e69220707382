/*
 * Holds four results decoded from a reply, read in type-parameter order through NetSerializers.
 */
using System;
using Lidgren.Network;

namespace Locus.NetMessage
{
    /// <summary>
    /// The answer to a request with four results.
    /// </summary>
    public class Response<T1, T2, T3, T4> : ResponseBase
    {
        public T1 Result1 { get; private set; }
        public T2 Result2 { get; private set; }
        public T3 Result3 { get; private set; }
        public T4 Result4 { get; private set; }

        internal override Type[] ResultTypes
        {
            // A fresh array per call, in the same order ReadResults reads.
            get { return new Type[] { typeof(T1), typeof(T2), typeof(T3), typeof(T4) }; }
        }

        protected override void ReadResults(NetIncomingMessage msg)
        {
            // The sender must have written the four values in this same order; there are no
            // markers between them.
            Result1 = (T1)NetSerializers.Read(typeof(T1), msg);
            Result2 = (T2)NetSerializers.Read(typeof(T2), msg);
            Result3 = (T3)NetSerializers.Read(typeof(T3), msg);
            Result4 = (T4)NetSerializers.Read(typeof(T4), msg);
        }
    }
}
