namespace CurveExtended
{
    /// <summary>
    /// Editable is 0, so an unset mode is Editable and both tangents move independently.
    /// </summary>
    public enum TangentMode
    {
		/// <summary>
		/// If BezierPoint's mode is set to "Editable" both the left and right tangent can be moved independent from each other
		/// </summary>
        Editable,
		/// <summary>
		/// Points in mode "Smooth" have their tangents always facing the same direction
		/// </summary>
		Smooth,
		/// <summary>
		/// Points in mode "Linear" will not have any curvature
		/// </summary>
		Linear,
		/// <summary>
		/// Points in mode "Stepped" will stop the curve from interpolating
		/// </summary>
		Stepped
	};
}
