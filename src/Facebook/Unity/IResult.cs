using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// This is the base of every result interface here, so any FacebookDelegate callback can read
    /// Error and Cancelled; the two are reported as separate members.
    /// </summary>
    public interface IResult
    {
        /// <summary>
        /// Gets the error.
        /// </summary>
        /// <value>The error.</value>
        string Error { get; }

        /// <summary>
        /// Gets the result dictionary.
        /// </summary>
        /// <value>The result dictionary.</value>
        IDictionary<string, object> ResultDictionary { get; }

        /// <summary>
        /// Gets the raw result.
        /// </summary>
        /// <value>The raw result.</value>
        string RawResult { get; }

        /// <summary>
        /// Gets a value indicating whether this <see cref="Facebook.Unity.IResult"/> was cancelled.
        /// </summary>
        /// <value><c>true</c> if cancelled; otherwise, <c>false</c>.</value>
        bool Cancelled { get; }
    }
}
