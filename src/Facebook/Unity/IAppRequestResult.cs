using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// To is an IEnumerable, so it may be enumerated lazily; copy it if you read it more than once.
    /// </summary>
    public interface IAppRequestResult : IResult
    {
        /// <summary>
        /// Gets the request identifier.
        /// </summary>
        /// <value>The request identifier.</value>
        string RequestID { get; }

        /// <summary>
        /// Gets the people this request was sent to.
        /// </summary>
        /// <value>To.</value>
        IEnumerable<string> To { get; }
    }
}
