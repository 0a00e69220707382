using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    /// <summary>
    /// It extends IResult, so Error and Cancelled are available alongside ResultList and Texture.
    /// </summary>
    public interface IGraphResult : IResult
    {
        /// <summary>
        /// Gets the result list.
        /// </summary>
        /// <value>The result list.</value>
        IList<object> ResultList { get; }

        /// <summary>
        /// Gets the texture.
        /// </summary>
        /// <value>The texture.</value>
        Texture2D Texture { get; }
    }
}
