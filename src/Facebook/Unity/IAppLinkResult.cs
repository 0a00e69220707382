using System.Collections.Generic;

namespace Facebook.Unity
{
    /// <summary>
    /// Extras maps string keys to untyped values, so callers cast each entry; Url, TargetUrl and
    /// Ref are plain strings.
    /// </summary>
    public interface IAppLinkResult : IResult
    {
        /// <summary>
        /// Gets the url.
        /// </summary>
        /// <value>The url.</value>
        string Url { get; }

        /// <summary>
        /// Gets the target URL.
        /// </summary>
        /// <value>The target URL.</value>
        string TargetUrl { get; }

        /// <summary>
        /// Gets the ref.
        /// </summary>
        /// <value>The ref.</value>
        string Ref { get; }

        /// <summary>
        /// Gets the extras.
        /// </summary>
        /// <value>The extras.</value>
        IDictionary<string, object> Extras { get; }
    }
}
