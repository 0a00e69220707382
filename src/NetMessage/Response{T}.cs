using System;
using Lidgren.Network;

namespace Locus.NetMessage
{
    /// <summary>
    /// The answer to a request with one result.
    /// </summary>
    public class Response<T> : ResponseBase
    {
        public T Result { get; private set; }

        internal override Type[] ResultTypes
        {
            get { return new Type[] { typeof(T) }; }
        }

        protected override void ReadResults(NetIncomingMessage msg)
        {
            Result = (T)NetSerializers.Read(typeof(T), msg);
        }
    }
}
